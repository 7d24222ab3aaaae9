/*
 * Draws a custom slider-style bar: an optional background image, an orange horizontal line inset
 * by BarMargin on each side, and a marker image placed along that line by where Value sits between
 * Minimum and Maximun. Every property setter invalidates the control so the next paint reflects
 * it. Painting composes the whole picture in an off-screen bitmap and copies it to the screen in
 * one draw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    public class Ctl_ProgressBar : Control
    {
        private int _minimum;
        private int _maximun;
        private int _value;

        private Image _valueImage=null;
        private Image _barImage=null;
        private int _barMargin=20;

        public Image ValueImage
        {
            get { return _valueImage; }
            set { _valueImage = value; Invalidate(false); }
        }
        public Image BarImage
        {
            get { return _barImage; }
            set { _barImage = value; Invalidate(false); }
        }
        public int BarMargin
        {
            get { return _barMargin; }
            set { _barMargin = value; Invalidate(false); }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Invalidate(false); }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public int Maximun
        {
            get { return _maximun; }
            set { _maximun = value; Invalidate(false); }
        }

        /// <summary>
        /// 当前值
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                // Values outside Minimum..Maximun are dropped with no change and no error, so the
                // range has to be set before Value.
                if (value >= this.Minimum && value <= this.Maximun)
                {
                    _value = value; Invalidate(false);
                    // Pumps the message queue so the repaint happens at once when Value is updated
                    // from a loop on the UI thread; other queued messages, including input, also
                    // run inside this setter.
                    Application.DoEvents();
                }
            }
        }

        public Ctl_ProgressBar()
        {
            // The marker's position depends on Width, so every resize must repaint the whole
            // control.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SizeChanged += new EventHandler(Ctl_ProgressBar_SizeChanged);
        }

        private void Ctl_ProgressBar_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Left empty because PaintProgressBar clears and fills the entire surface itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void PaintProgressBar(PaintEventArgs e)
        {
            // An empty clip region leaves nothing to draw, so the bitmap is not built.
            if (e.ClipRectangle.Width == 0 || e.ClipRectangle.Height == 0)
                return;

            using (Bitmap bmp = new Bitmap(this.Width, this.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);

                if (this.BarImage != null)
                    g.DrawImage(this.BarImage, this.ClientRectangle);

                using (Pen pen = new Pen(Color.Orange, 3))
                {
                    g.DrawLine(pen, this.BarMargin, this.Height / 2, this.Width - this.BarMargin, this.Height / 2);
                }

                if (this.ValueImage != null)
                {
                    // Fraction of the range covered, forced to 0 when the range is empty to avoid
                    // dividing by zero. Example: Minimum 0, Maximun 100, Value 25 gives 0.25; with
                    // Width 240 and BarMargin 20 the line is 200 wide, so the marker centre lands
                    // at x = 20 + 50 = 70.
                    float dRate = this.Maximun == this.Minimum ? 0 : (float)(this.Value - this.Minimum) / (this.Maximun - this.Minimum);
                    float fWidth=this.Width-this.BarMargin*2;

                    // Subtracting half the image's width and height centres the marker on that
                    // point of the line.
                    Point pt=new Point ((int)(this.BarMargin+fWidth*dRate-this.ValueImage.Width/2),this.Height/2-this.ValueImage.Height/2);
                    g.DrawImage(this.ValueImage, pt);
                }

                e.Graphics.DrawImage(bmp, 0, 0);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintProgressBar(e);
        }
    }
}
