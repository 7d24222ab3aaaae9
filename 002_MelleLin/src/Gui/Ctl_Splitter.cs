/*
 * A vertical splitter control that sits between two side-by-side controls, C1 on the left and C2
 * on the right. Dragging it outside its centre button moves it horizontally and resizes both
 * neighbours so their outer edges stay fixed. Clicking the button collapses whichever neighbour
 * NeedHidenControl names and moves the splitter to the emptied edge; a second click restores the
 * widths around _initSplitterLocation. The Status field tracks collapsed or middle state between
 * clicks, and C1 and C2 must be set before any drag or click has an effect.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    public class Ctl_Splitter : Control
    {
        /// <summary>
        /// (-1, -1) marks "no drag in progress", so OnMouseMove moves the splitter only after
        /// OnMouseDown has stored a real grab point.
        /// </summary>
        private static Point _invalidMouseLocation = new Point(-1, -1);
        private Point _lastMouseLocation = _invalidMouseLocation;

        /// <summary>
        /// The splitter position to return to when restoring. It is set when the control is created
        /// and updated after every drag step.
        /// </summary>
        private Point _initSplitterLocation = Point.Empty;

        private Ctl_SplitterStatus _status = Ctl_SplitterStatus.Mid;

        private Ctl_SplitterStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public Control C1 { get; set; }
        public Control C2 { get; set; }
        public Control NeedHidenControl { get; set; }
        /// <summary>
        /// A 20-pixel band centred vertically across the full width. For example, with a Height of
        /// 200 it spans y 90 to 110.
        /// </summary>
        private Rectangle ButtonBounds
        {
            get 
            {
                int arrowButtonHeight = 20;
                return new Rectangle(0, Height / 2 - arrowButtonHeight / 2, Width, arrowButtonHeight); 
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            _initSplitterLocation = this.Location;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle bounds = this.ClientRectangle;
            // DrawRectangle covers width + 1 and height + 1 pixels, so shrinking by one keeps the
            // right and bottom border lines inside the client area.
            bounds.Width -= 1;
            bounds.Height -= 1;
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, bounds);

            e.Graphics.FillRectangle(Brushes.Blue, this.ButtonBounds);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Presses on the button start no drag, so a click there only reaches OnMouseClick and
            // toggles collapse.
            if (!this.ButtonBounds.Contains(e.Location))
            {
                this.Capture = true;
                _lastMouseLocation = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point pnt = this.PointToClient(Cursor.Position);
            if (this.ButtonBounds.Contains(pnt))
                this.Cursor = Cursors.Hand;
            else
                this.Cursor = Cursors.VSplit;

            // The grab point is not updated while dragging: moving the control by the offset
            // brings the cursor back to the same client position, so each move event applies only
            // the newest offset.
            if (_lastMouseLocation != _invalidMouseLocation)
            {
                Point newLocation = this.Location;
                Point p = Point.Subtract(e.Location, new Size(_lastMouseLocation));
                newLocation.Offset(p.X, 0);
                this.Location = newLocation;

                _initSplitterLocation = newLocation;
                // This line must run before C2.Left is changed, because C2.Right is still the old
                // right edge at that point. Computing the width first keeps C2's right edge fixed
                // while its left edge follows the splitter.
                this.C1.Width = this.Left - this.C1.Left;
                
                this.C2.Width = this.C2.Right - this.Right;
                this.C2.Left = this.Right;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.Capture = false;
            _lastMouseLocation = _invalidMouseLocation;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (this.ButtonBounds.Contains(e.Location))
            {
                this.ChangeC1Width();
            }
        }

        /// <summary>
        /// Toggles the collapse of NeedHidenControl. If NeedHidenControl is neither C1 nor C2,
        /// nothing happens. For example, with C1 at 0..100, the splitter at 100 with width 5, and
        /// C2 at 105..305: collapsing C1 moves the splitter to 0 and C2 to 5..305, and restoring
        /// gives back 0..100, 100 and 105..305.
        /// </summary>
        private void ChangeC1Width()
        {
            if (this.C1 == null || this.C2 == null)
                return;

            if (this.NeedHidenControl == this.C1)
            {
                if (this.Status == Ctl_SplitterStatus.Mid)
                {
                    C1.Width = 0;
                    this.Left = this.C1.Left;
                    // The gap between C2's old left edge and the splitter's new right edge, which
                    // C2 absorbs by growing leftward.
                    int c2Growth = C2.Left - this.Right;
                    C2.Left = this.Right;
                    C2.Width += c2Growth;

                    this.Status = Ctl_SplitterStatus.Min;
                }
                else if (this.Status == Ctl_SplitterStatus.Min)
                {
                    // The combined span from C1's left to C2's right stays constant, so C2's
                    // restored width is whatever remains after C1 and the splitter.
                    int totalWidth = C2.Right - C1.Left;
                    C1.Width = _initSplitterLocation.X - C1.Left;
                    this.Left = _initSplitterLocation.X;
                    C2.Width = totalWidth - this.Width - C1.Width;
                    C2.Left = _initSplitterLocation.X + this.Width;

                    this.Status = Ctl_SplitterStatus.Mid;
                }
            }
            else if (this.NeedHidenControl == this.C2)
            {
                if (this.Status == Ctl_SplitterStatus.Mid)
                {
                    // Collapses C2 onto its own right edge, so the splitter lands just left of it
                    // and C1 grows to fill the space.
                    C2.Left = C2.Right;
                    C2.Width = 0;
                    this.Left = C2.Left - this.Width;
                    int c1Growth = this.Left - C1.Right;
                    C1.Width += c1Growth;

                    this.Status = Ctl_SplitterStatus.Max;
                }
                else if (this.Status == Ctl_SplitterStatus.Max)
                {
                    int totalWidth = C2.Right - C1.Left;
                    this.Left = _initSplitterLocation.X;
                    C1.Width = this.Left - C1.Left;
                    C2.Width = totalWidth - this.Width - C1.Width;
                    C2.Left = this.Width + _initSplitterLocation.X;

                    this.Status = Ctl_SplitterStatus.Mid;
                }
            }
        }

    }
}
