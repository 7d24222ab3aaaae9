/*
 * Defines three mouse states and a contract for items with settable bounds and state.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    enum MouseUIItemState
    {
        Normal=0,
        Hover=1,
        Pushed=2
    }


    interface IMouseUIItem
    {
        Rectangle Bounds { get; set; }
        MouseUIItemState State { get; set; }
    }

}
