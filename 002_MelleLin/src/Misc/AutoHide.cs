/*
 * Slides a form off a screen edge when the mouse leaves it, and slides it back when the cursor
 * touches the strip still showing. A 100 ms timer drives this: each tick keeps a visible form
 * inside the bounding box of all screens, then hides or shows the form by cursor position and
 * mouse buttons. LocationChanged tracks the position before hiding, which is the target when the
 * form comes back. Deactivating the form restarts the timer, and setting Hidden moves the form at
 * once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Misc
{
    public class AutoHide : IDisposable
    {
        private Form _form;
        private bool _isHidden = false;
        private Rectangle _screensRect;
        private Point _locationBeforeHidden;
        private Timer _timer;
        /// <summary>
        /// _safeDistance sets both how near an edge counts as docked and how many pixels stay on
        /// screen after hiding.
        /// </summary>
        private readonly int _safeDistance = 2;
        #region 接口
        public bool Enable
        {
            get { return _timer.Enabled; }
            set
            {
                _timer.Enabled = value;
                if (value)
                {
                    _timer.Start();
                }
                else
                {
                    _timer.Stop();
                }
            }
        }
        public bool Hidden
        {
            get { return _isHidden; }
            set
            {
                if (value == false)
                {
                    TryShowingSostenuto();
                }
                else
                {
                    TryHiding();
                }
            }
        }
        #endregion
        public AutoHide(Form form)
        {
            if (form != null && !form.IsDisposed)
            {
                _form = form;
                _locationBeforeHidden = _form.Location;
                // _screensRect grows to the bounding box of every monitor's bounds, so the edges
                // are those of the whole desktop area rather than of the monitor that holds the
                // form.
                foreach (var screen in Screen.AllScreens)
                {
                    _screensRect = Rectangle.Union(_screensRect, screen.Bounds);
                }
                _form.LocationChanged += new EventHandler(_form_LocationChanged);
                _form.Deactivate += new EventHandler(_form_Deactivate);
                _timer = new Timer();
                _timer.Interval = 100;
                _timer.Tick += new EventHandler(_timer_Tick);
            }
            else
            {
                throw new Exception();
            }
        }
        void _form_Deactivate(object sender, EventArgs e)
        {
            _timer.Enabled = true;
        }
        void _form_LocationChanged(object sender, EventArgs e)
        {
            // Only moves made while visible are recorded, so the slide out does not overwrite the
            // place to return to.
            if (!_isHidden)
            {
                _locationBeforeHidden = _form.Location;
            }
        }
        void _timer_Tick(object sender, EventArgs e)
        {
            // Clamping waits until no mouse button is down, so a form dragged past an edge is
            // pulled back only after release; it then lies flush with that edge, close enough for
            // TryHiding.
            if (!_isHidden && Control.MouseButtons == MouseButtons.None)
            {
                if (_form.Left < _screensRect.Left)
                    _form.Left = _screensRect.Left;
                if (_form.Top < _screensRect.Top)
                    _form.Top = _screensRect.Top;
                if (_form.Right > _screensRect.Right)
                    _form.Left = _screensRect.Right - _form.Width;
                if (_form.Bottom > _screensRect.Bottom)
                    _form.Top = _screensRect.Bottom - _form.Height;
            }
            if (_isHidden && _form.Bounds.Contains(Cursor.Position))
            {
                TryShowing();
            }
            else if (!_isHidden && Control.MouseButtons == MouseButtons.None && !_form.Bounds.Contains(Cursor.Position))
            {
                TryHiding();
            }
        }
        private void TryShowing()
        {
            AnimateMoving(_form.Location, _locationBeforeHidden);
            _isHidden = false;
            _form.Activate();
        }
        /// <summary>
        /// Showing through the Hidden property also turns the timer off, so the form stays out
        /// until it is deactivated, when the Deactivate handler re-enables the timer.
        /// </summary>
        private void TryShowingSostenuto()
        {
            _timer.Enabled = false;
            AnimateMoving(_form.Location, _locationBeforeHidden);
            _isHidden = false;
            _form.Activate();
        }
        private void TryHiding()
        {
            // Only an edge within _safeDistance of the desktop bound triggers hiding, checked in
            // the order left, right, top, bottom. For a form 300 pixels wide at a left bound of 0,
            // the new X is 0 - 300 + 2 = -298, which leaves two pixels for the cursor to reach.
            if (Math.Abs(_form.Left - _screensRect.Left) < _safeDistance)
            {
                _isHidden = true;
                AnimateMoving(_form.Location, new Point(_screensRect.Left - _form.Width + _safeDistance, _form.Location.Y));
            }
            else if (Math.Abs(_form.Right - _screensRect.Right) < _safeDistance)
            {
                _isHidden = true;
                AnimateMoving(_form.Location, new Point(_screensRect.Right - _safeDistance, _form.Location.Y));
            }
            else if (Math.Abs(_form.Top - _screensRect.Top) < _safeDistance)
            {
                _isHidden = true;
                AnimateMoving(_form.Location, new Point(_form.Left, _screensRect.Top - _form.Height + _safeDistance));
            }
            else if (Math.Abs(_form.Bottom - _screensRect.Bottom) < _safeDistance)
            {
                _isHidden = true;
                AnimateMoving(_form.Location, new Point(_form.Left, _screensRect.Bottom - _safeDistance));
            }
        }
        private void AnimateMoving(Point locationFrom, Point locationTo)
        {
            UIAnimate.Animate(_form, locationFrom, locationTo, 0.1f, false);
        }

        #region IDisposable 成员

        void IDisposable.Dispose()
        {
            // Disposing the timer ends further ticks, the form's handlers are removed, and the form
            // reference is dropped.
            _timer.Dispose();
            if (_form != null)
            {
                _form.LocationChanged -= new EventHandler(_form_LocationChanged);
                _form.Deactivate -= new EventHandler(_form_Deactivate);
            }
            _form = null;
        }

        #endregion
    }
}
