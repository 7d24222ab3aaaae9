/*
 * Contract for a list of image-text buttons keyed by string, with add, look up, bring to front,
 * remove and clear.
 */
using System;

namespace MelleLin.Gui
{
    public interface ICtl_ImageTextButtonList
    {
        void Add(string key, string text, Object tag);

        Boolean Contains(string key);

        Ctl_ImageTextButton Find(string key);

        void BringItemToFront(string key);
        void BringItemToFront(System.Windows.Forms.Control item);

        void Clear();

        void Remove(string key);
    }
}
