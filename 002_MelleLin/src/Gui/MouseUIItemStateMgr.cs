/*
 * Tracks hover and pressed states for items drawn on one control. It hooks the control's
 * MouseMove, MouseDown and MouseLeave and hit-tests each registered item's Bounds at the mouse
 * position. Each item is set to Hover, Pushed or Normal, and the control is invalidated whenever
 * an item's state changes. Items are only tested while they are in the list, between AddItem and
 * RemoveItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelleLin.Gui
{
    class MouseUIItemStateMgr
    {
        Control _control;
        List<IMouseUIItem> _items = new List<IMouseUIItem>();

        public MouseUIItemStateMgr(Control ctl)
        {
            _control = ctl;
            ctl.MouseMove += new MouseEventHandler(ctl_MouseMove);
            ctl.MouseDown += new MouseEventHandler(ctl_MouseDown);
            ctl.MouseLeave += new EventHandler(ctl_MouseLeave);
        }

        public void AddItem(IMouseUIItem item)
        {
            _items.Add(item);
        }
        public void RemoveItem(IMouseUIItem item)
        {
            _items.Remove(item);
        }

        void ctl_MouseLeave(object sender, EventArgs e)
        {
            // Reports a point at (-1,-1) with no button, so every item whose bounds do not contain
            // that point goes back to Normal.
            RefreshItemsState(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0));
        }

        void ctl_MouseDown(object sender, MouseEventArgs e)
        {
            RefreshItemsState(ToContent(e));
        }
        void ctl_MouseMove(object sender, MouseEventArgs e)
        {
            RefreshItemsState(ToContent(e));
        }

        // Items' bounds are in content coordinates; a scrolled control paints them shifted by AutoScrollPosition
        MouseEventArgs ToContent(MouseEventArgs e)
        {
            ScrollableControl sc = _control as ScrollableControl;
            if (sc == null) return e;
            // AutoScrollPosition is negative when scrolled, so subtracting it adds the offset:
            // scrolled down 50 pixels, a mouse Y of 10 maps to content Y 60.
            return new MouseEventArgs(e.Button, e.Clicks, e.X - sc.AutoScrollPosition.X, e.Y - sc.AutoScrollPosition.Y, e.Delta);
        }

        void RefreshItemsState(MouseEventArgs e)
        {
            foreach (var item in _items)
            {
                var old = item.State;

                // Inside an item, no button means Hover and any button means Pushed.
                if (item.Bounds.Contains(e.Location))
                {
                    if (e.Button == MouseButtons.None)
                    {
                        item.State = MouseUIItemState.Hover;
                    }
                    else
                    {
                        item.State = MouseUIItemState.Pushed;
                    }
                }
                else
                {
                    item.State = MouseUIItemState.Normal;
                }

                // The whole control is invalidated, once for each item that changed.
                if (old != item.State) _control.Invalidate();
            }
        }
    }
}
