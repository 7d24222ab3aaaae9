/*
 * Enumerates list check modes (none, single or multi) and layout styles V and H.
 */
using System;

namespace MelleLin.Gui
{
    public enum ImageTxtButtonListItemCheckMode
    {
        None = 0,
        Single = 1,
        Multi = 2
    }

    public enum RichButtonListItemLayoutStyle
    {
        V = 0,
        H = 1
    }
}
