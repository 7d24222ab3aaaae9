/*
 * GDI+ drawing helpers for custom controls. They draw plain and inset borders, layered rounded
 * outlines, fading glow rings, nine-slice images that keep their corners unscaled (in colour or
 * grayed through ControlPaint.DrawImageDisabled), and text centred in a rectangle's size. All
 * methods are static and stateless, and each pen or brush they create is disposed in a using
 * block. The gray nine-slice variant hands every cell to DrawImageGray, which skips cells with no
 * source area.
 */
using System;
using System.Drawing.Drawing2D;
using MelleLin.Misc;
using System.Windows.Forms;
using System.Drawing;

namespace MelleLin.Gui
{
    /// <summary>
    /// 用GDI + 做一些花俏效果 
    /// </summary>
    public class ControlPaintEx
    {
        /// <summary>
        /// drawn an rectangle border whichin clientRectangle.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clientRectangle"></param>
        public static void DrawControlBorder(Graphics g, Rectangle clientRectangle, int? borderWidth = null)
        {
            // Without a width the pen is 2 pixels; GDI+ centres the pen on the rectangle edge, so
            // half of the stroke falls outside clientRectangle.
            if (!borderWidth.HasValue) borderWidth = 2;
            using (Pen penDrawing = new Pen(Colors.ControlBorder, borderWidth.Value))
            {//使用自定义颜色
                g.DrawRectangle(penDrawing, clientRectangle);
            }
        }
        /// <summary>
        /// drawn an rectangle border whichin clientRectangle.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clientRectangle"></param>
        public static void DrawControlBorder(Graphics g, Rectangle clientRectangle, Color color, int? borderWidth)
        {
            if (!borderWidth.HasValue) borderWidth = 2;
            // Shrinking by half the width on each side keeps the centred stroke inside
            // clientRectangle; width 4 moves each edge in 2 pixels, and width 3 moves it in 1
            // because the division truncates.
            clientRectangle.Inflate(-borderWidth.Value / 2, -borderWidth.Value / 2);
            using (Pen penDrawing = new Pen(color, borderWidth.Value))
            {//使用自定义颜色
                g.DrawRectangle(penDrawing, clientRectangle);
            }
        }

        /// <summary>
        /// fill color to the border of this contrl 
        /// </summary>
        public static void FillControlBorder(Graphics g, Rectangle clientRectangle)
        {
            // Fills the whole rectangle, not just its edge, with the shared Colors.ControlBorder
            // colour.
            using (Brush b = new SolidBrush(Colors.ControlBorder))
            {
                g.FillRectangle(b, clientRectangle);
            }
        }

        /// <summary>
        /// 指定顶点半径绘制圆形矩形
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="lineWidth"></param>
        /// <param name="outcolor"></param>
        /// <param name="incolor"></param>
        /// <param name="cornerWidth"></param>
        public static void DrawRectangle(Graphics g, Rectangle rect, int lineWidth, Color outcolor, Color incolor, int cornerWidth)
        {
            Rectangle rcTemp = rect;
            // Draws lineWidth one-pixel rounded outlines, each one pixel inside the previous, with
            // the same corner width throughout.
            for (int i = 0; i < lineWidth; i++)
            {
                // The outer lineWidth/2 rings use outcolor and the rest use incolor: lineWidth 4
                // gives two of each, and lineWidth 3 gives one outer and two inner.
                using (Pen p = new Pen(i < lineWidth / 2 ? outcolor : incolor, 1))
                {
                    g.DrawPath(p, GraphicsPathHelper.CalcRoundRectPath(rcTemp, cornerWidth));
                }
                // Inflating by -1 moves every side in one pixel, so after lineWidth steps the
                // rings fill a band lineWidth pixels thick inside rect.
                rcTemp.Inflate(-1, -1);
            }
        }
        /// <summary>
        /// 绘制渐变复合矩形(可用于工具栏按钮鼠标进入动作特效等)
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="gradientSize"></param>
        /// <param name="lineColor"></param>
        public static void DrawRectangle(Graphics g, Rectangle rect, int gradientSize, Color linecolor)
        {
            // Draws gradientSize one-pixel rings growing outward from rect.
            for (int i = 0; i < gradientSize; i++)
            {
                // Alpha falls linearly with distance: for gradientSize 4 the rings get 255, 191,
                // 127 and 63, so the outermost ring never reaches full transparency.
                int alpha = (int)(255.0 - 255.0 * (((double)i) / ((double)gradientSize)));
                Rectangle rcTemp = rect;
                // rcTemp restarts from rect on every pass, so ring i lies exactly i pixels outside
                // rect on every side rather than growing cumulatively.
                rcTemp.Inflate(i, i);
                using (Pen p = new Pen(Color.FromArgb(alpha, linecolor)))
                {
                    g.DrawRectangle(p, rcTemp);
                }
            }
        }
        /// <summary>
        /// 绘制9宫不失真格框图
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="img">待绘制图像</param>
        /// <param name="column1Width">图像竖分割第一刀宽度</param>
        /// <param name="column3Width">图像竖分割第二刀宽度</param>
        /// <param name="line1Height">图像横分割第一刀高度</param>
        /// <param name="line3Height">图像横分割第二刀高度</param>
        public static void DrawImage9Grid(Graphics g, Rectangle rect, Image img, int column1Width, int column3Width, int line1Height, int line3Height)
        {
            // Destination cells: corners keep their source size, the top and bottom middle cells
            // stretch horizontally, the left and right middle cells stretch vertically, and the
            // centre stretches both ways to fill what the borders leave.
            Rectangle destRect1 = new Rectangle(rect.Left, rect.Top, column1Width, line1Height);
            Rectangle destRect2 = new Rectangle(rect.Left + column1Width, rect.Top, rect.Width - column1Width - column3Width, line1Height);
            Rectangle destRect3 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top, column3Width, line1Height);
            Rectangle destRect4 = new Rectangle(rect.Left, rect.Top + line1Height, column1Width, rect.Height - line1Height - line3Height);
            Rectangle destRect5 = new Rectangle(rect.Left + column1Width, rect.Top + line1Height, rect.Width - column1Width - column3Width, rect.Height - line1Height - line3Height);
            Rectangle destRect6 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top + line1Height, column3Width, rect.Height - line1Height - line3Height);
            Rectangle destRect7 = new Rectangle(rect.Left, rect.Top + rect.Height - line3Height, column1Width, line3Height);
            Rectangle destRect8 = new Rectangle(rect.Left + column1Width, rect.Top + rect.Height - line3Height, rect.Width - column1Width - column3Width, line3Height);
            Rectangle destRect9 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top + rect.Height - line3Height, column3Width, line3Height);

            // Source cells cut the image with the same four border sizes; for a 20x20 image with
            // 5-pixel borders drawn into 100x40, the top middle cell maps 10x5 source pixels to
            // 90x5, and the centre maps 10x10 to 90x30.
            Rectangle resRect1 = new Rectangle(0, 0, column1Width, line1Height);
            Rectangle resRect2 = new Rectangle(column1Width, 0, img.Width - column1Width - column3Width, line1Height);
            Rectangle resRect3 = new Rectangle(img.Width - column3Width, 0, column3Width, line1Height);
            Rectangle resRect4 = new Rectangle(0, line1Height, column1Width, img.Height - line1Height - line3Height);
            Rectangle resRect5 = new Rectangle(column1Width, line1Height, img.Width - column1Width - column3Width, img.Height - line1Height - line3Height);
            Rectangle resRect6 = new Rectangle(img.Width - column3Width, line1Height, column3Width, img.Height - line1Height - line3Height);
            Rectangle resRect7 = new Rectangle(0, img.Height - line3Height, column1Width, line3Height);
            Rectangle resRect8 = new Rectangle(column1Width, img.Height - line3Height, img.Width - column1Width - column3Width, line3Height);
            Rectangle resRect9 = new Rectangle(img.Width - column3Width, img.Height - line3Height, column3Width, line3Height);
            // Each cell is copied in pixel units, so the image's own DPI does not move the cut
            // positions.
            g.DrawImage(img, destRect1, resRect1, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect2, resRect2, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect3, resRect3, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect4, resRect4, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect5, resRect5, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect6, resRect6, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect7, resRect7, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect8, resRect8, GraphicsUnit.Pixel);
            g.DrawImage(img, destRect9, resRect9, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// 绘制灰色的9宫不失真格框图
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="img">待绘制图像</param>
        /// <param name="column1Width">图像竖分割第一刀宽度</param>
        /// <param name="column3Width">图像竖分割第二刀宽度</param>
        /// <param name="line1Height">图像横分割第一刀高度</param>
        /// <param name="line3Height">图像横分割第二刀高度</param>
        public static void DrawImage9GridGray(Graphics g, Rectangle rect, Image img, int column1Width, int column3Width, int line1Height, int line3Height, Color bgColor)
        {
            // Same cell layout as DrawImage9Grid, repeated here so each cell can go through
            // DrawImageGray instead of Graphics.DrawImage.
            Rectangle destRect1 = new Rectangle(rect.Left, rect.Top, column1Width, line1Height);
            Rectangle destRect2 = new Rectangle(rect.Left + column1Width, rect.Top, rect.Width - column1Width - column3Width, line1Height);
            Rectangle destRect3 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top, column3Width, line1Height);
            Rectangle destRect4 = new Rectangle(rect.Left, rect.Top + line1Height, column1Width, rect.Height - line1Height - line3Height);
            Rectangle destRect5 = new Rectangle(rect.Left + column1Width, rect.Top + line1Height, rect.Width - column1Width - column3Width, rect.Height - line1Height - line3Height);
            Rectangle destRect6 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top + line1Height, column3Width, rect.Height - line1Height - line3Height);
            Rectangle destRect7 = new Rectangle(rect.Left, rect.Top + rect.Height - line3Height, column1Width, line3Height);
            Rectangle destRect8 = new Rectangle(rect.Left + column1Width, rect.Top + rect.Height - line3Height, rect.Width - column1Width - column3Width, line3Height);
            Rectangle destRect9 = new Rectangle(rect.Left + rect.Width - column3Width, rect.Top + rect.Height - line3Height, column3Width, line3Height);

            Rectangle resRect1 = new Rectangle(0, 0, column1Width, line1Height);
            Rectangle resRect2 = new Rectangle(column1Width, 0, img.Width - column1Width - column3Width, line1Height);
            Rectangle resRect3 = new Rectangle(img.Width - column3Width, 0, column3Width, line1Height);
            Rectangle resRect4 = new Rectangle(0, line1Height, column1Width, img.Height - line1Height - line3Height);
            Rectangle resRect5 = new Rectangle(column1Width, line1Height, img.Width - column1Width - column3Width, img.Height - line1Height - line3Height);
            Rectangle resRect6 = new Rectangle(img.Width - column3Width, line1Height, column3Width, img.Height - line1Height - line3Height);
            Rectangle resRect7 = new Rectangle(0, img.Height - line3Height, column1Width, line3Height);
            Rectangle resRect8 = new Rectangle(column1Width, img.Height - line3Height, img.Width - column1Width - column3Width, line3Height);
            Rectangle resRect9 = new Rectangle(img.Width - column3Width, img.Height - line3Height, column3Width, line3Height);
            // bgColor is passed to every cell, so ControlPaint.DrawImageDisabled shades all nine
            // cells against the same background.
            DrawImageGray(g, img, destRect1, resRect1, bgColor);
            DrawImageGray(g, img, destRect2, resRect2, bgColor);
            DrawImageGray(g, img, destRect3, resRect3, bgColor);
            DrawImageGray(g, img, destRect4, resRect4, bgColor);
            DrawImageGray(g, img, destRect5, resRect5, bgColor);
            DrawImageGray(g, img, destRect6, resRect6, bgColor);
            DrawImageGray(g, img, destRect7, resRect7, bgColor);
            DrawImageGray(g, img, destRect8, resRect8, bgColor);
            DrawImageGray(g, img, destRect9, resRect9, bgColor);
        }

        /// <summary>
        /// 绘制指定的图片，并转为imgSrc指定的灰色图片
        /// </summary>
        /// <param name="rc">目的rect</param>
        public static void DrawImageGray(Graphics g, Image img, Rectangle rcDes, Rectangle rcSrc, Color bgColor)
        {
            // A source cell with zero width or height, such as a zero-width border column, is
            // skipped, since a Bitmap cannot be created with a zero side.
            if (rcSrc.Width * rcSrc.Height == 0) return;
            // Copies the source cell into its own bitmap so it can be scaled on its own.
            Image imgSrc = new Bitmap(rcSrc.Width, rcSrc.Height);
            Graphics gsrc = Graphics.FromImage(imgSrc);
            gsrc.DrawImage(img, new Rectangle(0, 0, imgSrc.Width, imgSrc.Height), rcSrc, GraphicsUnit.Pixel);
            // DrawImageDisabled draws an image at its own size, so the cell is rescaled to the
            // destination size first.
            Image imgScaled = new Bitmap(imgSrc, rcDes.Width, rcDes.Height);
            // Draws at the destination's top-left corner; the grayed look is computed against
            // bgColor.
            ControlPaint.DrawImageDisabled(g, imgScaled, rcDes.X, rcDes.Y, bgColor);
            gsrc.Dispose();
            imgSrc.Dispose();
            imgScaled.Dispose();
        }

        /// <summary>
        /// 绘制指定的图片，并转为imgSrc指定的灰色图片
        /// </summary>
        public static void DrawImageGray(Graphics g, Image img, Rectangle rcDes, Color bgColor)
        {
            Image imgSrc = null;
            // An image already at the destination size is drawn as is; otherwise a scaled copy is
            // drawn, since DrawImageDisabled does not stretch.
            if (img.Width == rcDes.Width && img.Height == rcDes.Height)
            {
                imgSrc = img;
            }
            else
            {
                imgSrc = new Bitmap(img, rcDes.Size);
            }
            ControlPaint.DrawImageDisabled(g, imgSrc, rcDes.X, rcDes.Y, bgColor);
            if (imgSrc != img) imgSrc.Dispose();
        }

        /// <summary>
        /// 根据指定矩形，计算指定居中之后的尺寸，绘制文本
        /// </summary>
        public static void DrawStringCenter(Graphics g, String text, Rectangle rc, Brush brush, Font font)
        {
            // Measures the text wrapped to rc's size, so text wider than rc reports its wrapped
            // height.
            Size textSize = g.MeasureString(text, font, rc.Size).ToSize();
            // Offsets come from rc's width and height only, not from rc.X or rc.Y, so the text is
            // centred within a rectangle at the origin. The integer division runs first, so width
            // 100 with text 41 gives 59/2 = 29, and adding 0.5 truncates back to 29.
            Point pt = new Point((int)((rc.Width - textSize.Width) / 2 + 0.5f), (int)((rc.Height - textSize.Height) / 2 + 0.5f));
            // The layout box is 2 pixels wider and taller than measured and moved 1 pixel down,
            // leaving room so the measured text is not wrapped again.
            g.DrawString(text, font, brush, new Rectangle(pt.X, pt.Y + 1, textSize.Width + 2, textSize.Height + 2));
        }

        /// <summary>
        /// 根据指定矩形，计算指定居中之后的尺寸并偏移，绘制文本
        /// </summary>
        public static void DrawStringCenter(Graphics g, string text, Rectangle rc, Brush brush, Font font, int offsetX, int offsetY)
        {
            // Same centring as the overload above, also ignoring rc's location; offsetX and
            // offsetY are then added to the computed point.
            Size textSize = g.MeasureString(text, font, rc.Size).ToSize();
            Point pt = new Point((int)((rc.Width - textSize.Width) / 2 + 0.5f), (int)((rc.Height - textSize.Height) / 2 + 0.5f));
            g.DrawString(text, font, brush, new Rectangle(pt.X + offsetX, pt.Y + 1 + offsetY, textSize.Width + 2, textSize.Height + 2));
        }
    }
}
