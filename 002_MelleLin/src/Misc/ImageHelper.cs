/*
 * Shrinks images proportionally, either until the pixel count fits a limit or until both sides fit
 * a box. It also builds an Icon from an image file through a bitmap's icon handle.
 */
using System.Drawing;

namespace MelleLin.Misc
{
    public class ImageHelper
    {
        //图片像素数量限制算法
        //以等比例改变宽高尺寸，直到图片像素数量小于给定的限制值。
        public static Image LimitImageSize(Image img, int pixCountLimit)
        {
            float width = img.Width;
            float height = img.Height;
            // Each pass divides both sides by 1.01, which cuts the area by about 2%. A 1000x1000
            // image with limit 500000 stops after 35 passes at 705x705, and a new Bitmap is
            // returned even when no pass ran.
            while ((width * height) > pixCountLimit)
            {
                width /= 1.01f;
                height /= 1.01f;
            }
            return new Bitmap(img, (int)width, (int)height);
        }

        //图片分辨率限制算法
        //当图片超过分辨率则按比例收缩至最小值
        public static Image LimitImageSize(Image img, int maxWidth, int maxHeight)
        {
            // Returns img itself, not a copy, when it already fits.
            if (img.Width <= maxWidth && img.Height <= maxHeight) return img;
            float imgRatio = (float)img.Width / (float)img.Height;
            float ratio = (float)maxWidth / (float)maxHeight;
            int height = 0;
            int width = 0;
            if (ratio >= imgRatio)
            {
                height = maxHeight;
                width = (int)(imgRatio * height + 0.5);
            }
            else
            {
                width = maxWidth;
                height = (int)(width / imgRatio + 0.5);
            }
            return new Bitmap(img, width, height);
        }

        /// <summary>
        /// 动态加载图标
        /// </summary>
        public static Icon LoadIcon(string fileName)
        {
            using (Bitmap bitmap = Image.FromFile(fileName) as Bitmap)
                return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}
