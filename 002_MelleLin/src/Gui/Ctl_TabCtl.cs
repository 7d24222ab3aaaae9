/*
 * Draws a row of image buttons without child controls. Layout gives each TabButton its Bounds, and
 * painting asks each button for its normal, hover or pushed image based on the current global
 * mouse state. Every mouse move, press, release and leave invalidates the control so that choice
 * is made again, and ResizeRedraw repaints after a resize. Only the horizontal single-line style
 * sets Bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System;

namespace MelleLin.Gui
{
    public class Ctl_TabCtl : Control
    {
        public enum LayoutStyle
        {
            H_SingleLine,
            V_SingleLine,
            H_MultiLine,
            V_MultiLine
        }

        /// <summary>
        /// Holds one button's three images and its rectangle in the parent's client coordinates.
        /// </summary>
        public class TabButton
        {
            public Ctl_TabCtl Parent;
            public string Name;
            public Rectangle Bounds;
            public Image ImgNormal;
            public Image ImgHover;
            public Image ImgPushed;

            public TabButton(Ctl_TabCtl parent) { Parent = parent; }

            public TabButton(Ctl_TabCtl parent, string name, Image normal, Image hover, Image pushed)
            {
                Parent = parent;
                Name = name;
                ImgNormal = normal;
                ImgHover = hover;
                ImgPushed = pushed;
            }

            /// <summary>
            /// Bounds is converted to screen coordinates to compare with Control.MousePosition.
            /// "Pushed" means any mouse button is down, read from the static Control.MouseButtons,
            /// so holding a button pressed elsewhere and moving over this one shows the pushed
            /// image.
            /// </summary>
            public Image GetImageForDrawing()
            {
                var MousePosInThis = Parent.RectangleToScreen(Bounds).Contains(MousePosition);
                var MousePushedInThis = MouseButtons != MouseButtons.None;
                if (!MousePosInThis)
                    return ImgNormal;
                else if (MousePosInThis && !MousePushedInThis)
                    return ImgHover;
                else if (MousePosInThis && MousePushedInThis)
                    return ImgPushed;
                else
                    return ImgNormal;
            }
        }

        List<TabButton> _buttons = new List<TabButton>();

        public LayoutStyle TabLayoutStyle { get { return _layoutStyle; } set { _layoutStyle = value; } }
        LayoutStyle _layoutStyle = LayoutStyle.H_SingleLine;

        public Point TabButtonMargin { get { return _tabButtonMargin; } set { _tabButtonMargin = value; } }
        Point _tabButtonMargin = new Point(0, 0);

        public Ctl_TabCtl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// PerformLayout runs OnLayout at once, so the new button and the existing ones get fresh
        /// Bounds before the next paint.
        /// </summary>
        public void AddButton(string name, Image imgNormal, Image imgHover, Image imgPushed)
        {
            TabButton b = new TabButton(this, name, imgNormal, imgHover, imgPushed);
            _buttons.Add(b);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);                     
            if (_buttons.Count == 0) return;

            switch (TabLayoutStyle)
            {
                case LayoutStyle.H_SingleLine:
                    // Width after the side margins is split evenly with integer division. For
                    // example, Width 300, margin X 10 and 3 buttons give 280 / 3 = 93, so buttons
                    // start at x 10, 103 and 196, leaving 1 pixel unused on the right.
                    int btnWidth = (Width - TabButtonMargin.X * 2) / _buttons.Count;
                    int btnHeight = Height - TabButtonMargin.Y * 2;                    

                    for (int i = 0; i < _buttons.Count; ++i)
                    {                        
                        _buttons[i].Bounds = new Rectangle(TabButtonMargin.X + btnWidth * i, TabButtonMargin.Y, btnWidth, btnHeight);
                    }
                    break;

                // These styles leave Bounds untouched, so a newly added button keeps an empty
                // rectangle and draws at zero size.
                case LayoutStyle.H_MultiLine:
                    break;

                case LayoutStyle.V_SingleLine:
                    break;

                case LayoutStyle.V_MultiLine:
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            foreach (var b in _buttons) pe.Graphics.DrawImage(b.GetImageForDrawing(), b.Bounds);
        }

        /// <summary>
        /// Invalidating on each mouse event makes OnPaint re-check hover and pushed state; after a
        /// leave, the buttons return to the normal image.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Invalidate(); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Invalidate(); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Invalidate(); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); Invalidate(); }

        #region Dispose & Controls
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
