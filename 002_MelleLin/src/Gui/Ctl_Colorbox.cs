/*
 * A colour picker control: a 20-pixel strip at the top shows the selected colour, and the area
 * below it shows the colour table image. A left click or a left-button drag over the table renders
 * the whole control to a bitmap and takes the pixel under the mouse as the new colour. Setting
 * SelectedColor to a different value repaints only the top strip and raises OnColorSelected.
 * Setting the same value does nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    public partial class Ctl_Colorbox : Control
    {
        const int TopHeight = 20;
        private Color _selectedColor;
        private Image _imgColorTable;

        public Ctl_Colorbox()
            : base()
        {
            InitializeComponent();
            // ResizeRedraw repaints everything on resize, because both areas stretch with the
            // control's width and height. Double buffering keeps repeated repaints during a drag
            // from flickering.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 颜色表
        /// </summary>
        public Image ImgColorTable
        {
            get { return this._imgColorTable; }
            set { this._imgColorTable = value; }
        }

        public Color SelectedColor
        {
            get { return this._selectedColor; }
            set
            {
                // Because of this equality guard, dragging across one colour raises the event once
                // for each change rather than once for each mouse move.
                if (!this._selectedColor.Equals(value))
                {
                    this._selectedColor = value;
                    this.Invalidate(GetSelectColorDisplayBounds());
                    if (OnColorSelected != null) OnColorSelected.Invoke(SelectedColor);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // 绘制顶部显示区域
            using (Brush brush = new SolidBrush(SelectedColor))
            {
                e.Graphics.FillRectangle(brush, GetSelectColorDisplayBounds());
            }
            // The image is stretched to fit the table area. With no image, that area shows only
            // the control's background.
            if (ImgColorTable != null) e.Graphics.DrawImage(ImgColorTable, GetColorTableBounds());

            ControlPaintEx.DrawControlBorder(e.Graphics, this.ClientRectangle);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
                UpdateColorByMouse(e.Location);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                UpdateColorByMouse(e.Location);
        }

        private void UpdateColorByMouse(Point mouseLocation)
        {
            if (GetColorTableBounds().Contains(mouseLocation))
            {
                using (Bitmap bmp = new Bitmap(this.Width, this.Height))
                {
                    // The colour is sampled from the rendered control, not the source image, so it
                    // matches what is on screen even when the image is stretched. The location has
                    // already been checked to lie inside the control, so GetPixel stays within the
                    // bitmap.
                    this.DrawToBitmap(bmp, this.ClientRectangle);
                    this.SelectedColor = bmp.GetPixel(mouseLocation.X, mouseLocation.Y);
                }
            }
        }

        private Rectangle GetSelectColorDisplayBounds()
        {
            return new Rectangle(0, 0, Width, TopHeight);
        }
        private Rectangle GetColorTableBounds()
        {
            Rectangle selectColorDisplayBounds = GetSelectColorDisplayBounds();
            // Example: a 100×120 control gives a table rectangle that starts at y=20 and is 100
            // high.
            return new Rectangle(0, selectColorDisplayBounds.Bottom, Width, Height - selectColorDisplayBounds.Height);
        }

        public delegate void SelectColorEventHandler(Color color);
        public event SelectColorEventHandler OnColorSelected;
    }
}
