/*
 * A WinForms control that draws a minimize, maximize, restore or close caption button. OnPaint
 * paints a flat base colour, then a vertical gradient that turns gold while the cursor is over an
 * enabled control, and then the symbol chosen by SystemButtonType. The mouse and focus overrides
 * only trigger repaints so the hover look follows the cursor. Space or Enter fires Click through
 * PerformClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MelleLin.Gui
{
    public class Ctl_SystemButton : Control
    {
        public enum SysBnType
        {
            Min,
            MaxRestore_Max,
            MaxRestore_Restore,
            Close
        }
        private SysBnType _sysBnType;
        public SysBnType SystemButtonType
        {
            get { return _sysBnType; }
            set 
            { 
                _sysBnType = value;
                // Invalidate makes the new symbol appear at once instead of at the next unrelated
                // repaint.
                this.Invalidate();
            }
        }

        public Ctl_SystemButton()
        {
            // SupportsTransparentBackColor must be set before BackColor is made Transparent,
            // because WinForms rejects a transparent back colour otherwise. Double buffering
            // avoids flicker from the two full fills on each paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            // Selectable lets the button take focus, which OnKeyPress needs in order to receive
            // keys.
            SetStyle(ControlStyles.Selectable, true);
            base.Cursor = Cursors.Hand;
        }

        public void PerformClick()
        {
            // Raises Click as a single left-button click at (0,0), so code that handles real
            // clicks handles this too.
            base.InvokeOnClick(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Hover is read from the live cursor position on each paint rather than from stored
            // state, which is why every mouse event only needs to invalidate.
            bool mouseHover = this.Enabled && this.RectangleToScreen(this.ClientRectangle).Contains(Cursor.Position);

            Brush brush = new SolidBrush(Color.FromArgb(128, 144, 168));
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            brush.Dispose();

            if (mouseHover)
                brush = new LinearGradientBrush(new Rectangle(new Point(0, Width), new Size(Width, Height)), Color.Gold, Color.Snow, LinearGradientMode.Vertical);
            else
                brush = new LinearGradientBrush(new Rectangle(new Point(0, Width), new Size(Width, Height)), Color.FromArgb(199, 207, 231), Color.FromArgb(248, 248, 248), LinearGradientMode.Vertical);
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            brush.Dispose();

            Pen pen;
            Rectangle rect;
            //绘制symbol
            if (SystemButtonType == SysBnType.Close)
            {
                pen = new Pen(Color.FromArgb(48, 64, 120), 2);
                g.DrawLine(pen, new Point(5, 5), new Point(this.Width - 5, this.Height - 5));
                g.DrawLine(pen, new Point(this.Width - 5, 5), new Point(5, this.Height - 5));
                pen.Dispose();
            }
            else if (SystemButtonType == SysBnType.Min)
            {
                using (pen = new Pen(Color.FromArgb(48, 64, 120), 3))
                    g.DrawLine(pen, new Point(4, this.Height - 7), new Point(this.Width - 5, this.Height - 7));
            }
            else if (SystemButtonType == SysBnType.MaxRestore_Max)
            {
                pen = new Pen(Color.FromArgb(48, 64, 120), 2);
                g.FillRectangle(Brushes.White, 4, 5, Width - 8, Height - 10);
                g.DrawRectangle(pen, 4, 5, Width - 8, Height - 10);
                pen.Dispose();
            }
            else if (SystemButtonType == SysBnType.MaxRestore_Restore)
            {
                pen = new Pen(Color.FromArgb(48, 64, 120), 2);
                // For a 20×20 button the back box is (8,4,8,10). After the offset, the front box
                // is (4,7,8,10). It is drawn second, so it covers the lower-left part of the back
                // box.
                rect = new Rectangle(8, 4, Width - 12, Height - 10);
                g.FillRectangle(Brushes.White, rect);
                g.DrawRectangle(pen, rect);
                rect.Offset(-4, 3);
                g.FillRectangle(Brushes.White, rect);
                g.DrawRectangle(pen, rect);
                pen.Dispose();
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicking moves focus here so that Space or Enter work afterwards.
            this.Focus();
            Invalidate(false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate(false);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Invalidate(false);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate(false);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // '\r' is the character the Enter key produces in KeyPress.
            if (e.KeyChar == ' ' || e.KeyChar == '\r')
                this.PerformClick();
        }
    }
}
