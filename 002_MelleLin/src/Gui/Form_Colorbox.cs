using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleLin.Gui
{
    public partial class Form_Colorbox : Form
    {
        public Form_Colorbox()
        {
            InitializeComponent();
            this._colorbox.ImgColorTable = CreateColorTable(this._colorbox.Width, this._colorbox.Height);
        }

        public Color SelectedColor
        {
            get { return this._colorbox.SelectedColor; }
            set { this._colorbox.SelectedColor = value; }
        }

        /// <summary>
        /// 颜色表：从左到右色相变化，从上到下由亮到暗
        /// </summary>
        private static Image CreateColorTable(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                {
                    float hue = 6f * x / width, light = 1f - (float)y / height;
                    float r = Math.Max(0, Math.Min(1, Math.Abs(hue - 3) - 1)), g = Math.Max(0, Math.Min(1, 2 - Math.Abs(hue - 2))), b = Math.Max(0, Math.Min(1, 2 - Math.Abs(hue - 4)));
                    bmp.SetPixel(x, y, Color.FromArgb((int)(255 * r * light), (int)(255 * g * light), (int)(255 * b * light)));
                }
            return bmp;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            PerformColorSelected();
        }

        private void PerformColorSelected()
        {
            this.Close();
            if (ColorSelected != null)
            {
                foreach (ColorSelectedEventHandler eh in ColorSelected.GetInvocationList())
                    eh(this.SelectedColor);
            }
        }

        public delegate void ColorSelectedEventHandler(Color selectedColor);
        public event ColorSelectedEventHandler ColorSelected;
    }
}
