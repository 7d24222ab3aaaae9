/*
 * Derives adjusted colors from a base color: the More_ methods either raise one channel by the
 * shared Step or lighten and darken through ControlPaint, and all channel arithmetic goes through
 * a clamp so the result stays a valid RGB color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelleLin.Gui
{
    public static class ColorChanger
    {
        /// <summary>
        /// Shared by every caller, so setting Step changes all later More_Red, More_Blue and
        /// More_Green results; a negative value lowers the channel instead of raising it.
        /// </summary>
        private static int _step = 20;
        public static int Step
        {
            get { return ColorChanger._step; }
            set { ColorChanger._step = value; }
        }

        /// <summary>
        /// Clamps each channel into 0..255 before building an opaque color, so Color.FromArgb gets
        /// no out-of-range value; for example 240 + 20 = 260 becomes 255.
        /// </summary>
        private static Color FromRGBSafely(int r, int g, int b)
        {
            r = r < 0 ? 0 : r;
            g = g < 0 ? 0 : g;
            b = b < 0 ? 0 : b;
            r = r > 255 ? 255 : r;
            g = g > 255 ? 255 : g;
            b = b > 255 ? 255 : b;
            return Color.FromArgb(r, g, b);
        }

        public static Color ChangeSafely(Color s, int rChange, int gChange, int bChange)
        {
            return FromRGBSafely(s.R + rChange, s.G + gChange, s.B + bChange);
        }
        public static Color More_Light(Color s)
        {
            return ControlPaint.Light(s);
        }

        public static Color More_Dark(Color s)
        {
            return ControlPaint.Dark(s);
        }

        public static Color More_Red(Color s)
        {
            return FromRGBSafely(s.R+Step, s.G, s.B);
        }

        public static Color More_Blue(Color s)
        {
            return FromRGBSafely(s.R, s.G, s.B + Step);
        }

        public static Color More_Green(Color s)
        {
            return FromRGBSafely(s.R, s.G + Step, s.B);        
        }
    }
}
