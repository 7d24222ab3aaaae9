/*
 * Full-screen, top-most dialog for picking a rectangle of the screen. Its background is a copy of
 * the screen dimmed by a translucent black fill, and a left-button drag sets the selection in _rc.
 * Each paint redraws the selected part undimmed, with an outline and a small panel of hints and
 * size info. Arrow keys nudge the selection. Enter, a double-click inside it or the panel's OK box
 * close with DialogResult.OK, and Esc, a right click or the cancel box close with Cancel. The
 * caller then reads SelectedBounds or SelectedArea.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    public class Form_CaptureScreen : Form
    {
        /// <summary>
        /// Drag start and current end, in client coordinates; _rc is the normalized selection built
        /// from them and stays empty until the first drag.
        /// </summary>
        Point _from, _to;
        Rectangle _rc;

        private System.ComponentModel.IContainer components = null;

        public Form_CaptureScreen()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form_CaptureScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_CaptureScreen";
            this.Opacity = 0.99D;
            this.ShowInTaskbar = false;
            this.Text = "Form_CaptureScreen";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Form_CaptureScreen_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form_CaptureScreen_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_CaptureScreen_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form_CaptureScreen_MouseMove);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_CaptureScreen_PreviewKeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        public Rectangle SelectedBounds
        {
            get { return _rc; }
        }

        /// <summary>
        /// Copies the screen area under _rc into a new bitmap on each read, and returns null when
        /// the selection has zero width or height. _rc is used directly as a screen position, so
        /// this relies on the maximized borderless form's client area starting at the screen
        /// origin.
        /// </summary>
        public Image SelectedArea
        {
            get
            {
                if (_rc.Width == 0 || _rc.Height == 0) return null;
                Bitmap img = new Bitmap(_rc.Width, _rc.Height);

                using (var g = Graphics.FromImage(img))
                    g.CopyFromScreen(_rc.Location, new Point(0, 0), _rc.Size);

                return img;
            }
        }

        /// <summary>
        /// Only records the start point; the selection changes on MouseMove once the drag passes
        /// the threshold.
        /// </summary>
        private void Form_CaptureScreen_MouseDown(object sender, MouseEventArgs e)
        {
            _from = e.Location;
        }

        private void Form_CaptureScreen_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button down are ignored, so hovering never changes the
            // selection.
            if ((e.Button & MouseButtons.Left) == 0) return;

            // Moves of 10 pixels or less on both axes are ignored, so a plain click does not
            // replace the selection with a tiny rectangle. Dragging from (100,100) to (40,130)
            // gives a rectangle at (40,100) that is 60 wide and 30 high.
            if (Math.Abs(e.Location.X - _from.X) > 10 || Math.Abs(e.Location.Y - _from.Y) > 10)
            {
                _to = e.Location;
                _rc = new Rectangle(_from.X < _to.X ? _from.X : _to.X
                    , _from.Y < _to.Y ? _from.Y : _to.Y
                    , Math.Abs(_to.X - _from.X)
                    , Math.Abs(_to.Y - _from.Y));

                this.Invalidate();
            }
        }

        /// <summary>
        /// Places the 260x60 hint panel at the bottom-right corner of the selection and moves it
        /// left or up by its size plus 15 when it would cross the primary screen's edge. With
        /// _rc.Right at 1800 on a 1920-wide screen, 1800+260 exceeds 1920, so the panel starts at
        /// 1525. The OK, cancel and info boxes are fixed offsets inside the panel. OnPaint and the
        /// click handler both call this, so drawing and hit-testing agree.
        /// </summary>
        void CalcStringBounds(out Rectangle rcEntire, out Rectangle rcBnOK, out Rectangle rcBnCancel, out Rectangle rcSelectedAreaInfoString)
        {
            rcEntire = new Rectangle(_rc.Right, _rc.Bottom, 260, 60);
            if (rcEntire.Right > Screen.PrimaryScreen.Bounds.Right)
            {
                rcEntire.Offset(-rcEntire.Width - 15, 0);
            }
            if (rcEntire.Bottom > Screen.PrimaryScreen.Bounds.Bottom)
            {
                rcEntire.Offset(0, -rcEntire.Height - 15);
            }

            rcBnOK = new Rectangle(rcEntire.Left + 15, rcEntire.Top + 7, 26, 15);
            rcBnCancel = new Rectangle(rcEntire.Left + 15, rcEntire.Top + 22, 26, 15);
            rcSelectedAreaInfoString = new Rectangle(rcEntire.Left + 15, rcEntire.Top + 40, 100, 15);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_rc.IsEmpty)
            {
                Rectangle rcEntire, rcBnOK, rcBnCancel, rcSelectedAreaInfoString;
                CalcStringBounds(out rcEntire, out rcBnOK, out rcBnCancel, out rcSelectedAreaInfoString);

                e.Graphics.FillRectangle(Brushes.WhiteSmoke, rcEntire);

                ControlPaint.DrawButton(e.Graphics, rcBnOK, ButtonState.Normal);
                ControlPaint.DrawButton(e.Graphics, rcBnCancel, ButtonState.Normal);

                e.Graphics.DrawString("确定：按Enter键或双击鼠标左键", SystemFonts.DefaultFont, Brushes.Black, rcBnOK.Location);
                e.Graphics.DrawString("取消：按Esc键或单击鼠标右键", SystemFonts.DefaultFont, Brushes.Black, rcBnCancel.Location);

                string selectedAreaInfo = string.Format("位置：{0}   长：{1} 宽：{2}"
                    , _rc.Location.ToString(), _rc.Width.ToString(), _rc.Height.ToString());

                e.Graphics.DrawString(selectedAreaInfo, SystemFonts.DefaultFont, Brushes.Black, rcSelectedAreaInfoString.Location);
                // Draws the screen pixels under the selection over the dimmed background, so the
                // chosen area shows at full brightness.
                e.Graphics.CopyFromScreen(_rc.Location, _rc.Location, _rc.Size);
                e.Graphics.DrawRectangle(Pens.Black, _rc);
            }
        }

        /// <summary>
        /// Paints a snapshot of the screen with a black fill of alpha 30 over it, which gives the
        /// dimmed backdrop.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.CopyFromScreen(0, 0, 0, 0, this.Size, CopyPixelOperation.SourceCopy);
            using (var br = new SolidBrush(Color.FromArgb(30, Color.Black)))
                e.Graphics.FillRectangle(br, this.ClientRectangle);
        }

        /// <summary>
        /// Enter and Esc are caught here before normal dialog key handling; other keys go straight
        /// to the base.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                PerformOK();
            }
            else if (keyData == Keys.Escape)
            {
                PerformCancel();
            }

            return base.ProcessDialogKey(keyData);
        }

        private void Form_CaptureScreen_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_rc.Contains(e.Location))
                {
                    this.PerformOK();
                }
            }
        }

        /// <summary>
        /// A left click tests the same boxes OnPaint drew, computed from the current _rc.
        /// </summary>
        private void Form_CaptureScreen_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.PerformCancel();
            }
            else if (e.Button == MouseButtons.Left)
            {
                Rectangle rcEntire, rcBnOK, rcBnCancel, rcSelectedAreaInfoString;
                CalcStringBounds(out rcEntire, out rcBnOK, out rcBnCancel, out rcSelectedAreaInfoString);

                if (rcBnOK.Contains(e.Location))
                {
                    PerformOK();
                }
                else if (rcBnCancel.Contains(e.Location))
                {
                    PerformCancel();
                }
            }
        }

        /// <summary>
        /// Each arrow key moves the selection by one pixel without changing its size; the form is
        /// invalidated for any key.
        /// </summary>
        private void Form_CaptureScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int offset = 1;

            if (e.KeyCode == Keys.Left)
            {
                _rc.Offset(-offset, 0);
            }
            else if (e.KeyCode == Keys.Right)
            {
                _rc.Offset(offset, 0);
            }
            else if (e.KeyCode == Keys.Up)
            {
                _rc.Offset(0, -offset);
            }
            else if (e.KeyCode == Keys.Down)
            {
                _rc.Offset(0, offset);
            }

            this.Invalidate(false);
        }
        
        /// <summary>
        /// Setting DialogResult before Close lets a ShowDialog caller read the outcome.
        /// </summary>
        private void PerformOK()
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void PerformCancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
