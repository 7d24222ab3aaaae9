/*
 * Holds the GUI palette as mutable static fields with built-in defaults. AffectColorsBySeed
 * recomputes the form border, caption background and client background colors from one seed color,
 * then raises OnColorSettingChanged with that seed. The other colors, such as text, header and
 * control borders, are never changed by the seed.
 */
using System.Drawing;
using System.Windows.Forms;
using MelleLin.Misc;
namespace MelleLin.Gui
{
    public static class Colors
    {
        public delegate void ColorSettingChangedEventHandler(Color seed);
        public static event ColorSettingChangedEventHandler OnColorSettingChanged;





        public static Color ChatSpeekerNameTextColor = Color.FromArgb(84, 94, 204);
        public static Color Ctl_ContactList_BackColor = Color.FromArgb(255, 246, 246);
        public static Color OnlineUserTextColor = Color.FromArgb(188, 226, 252);
        public static Color OfflineUserTextColor = Color.WhiteSmoke;
        public static Color MyUserTextColor = Color.Green;

        public static Color MyHeaderBorderHover = Color.FromArgb(253, 254, 105);
        public static Color MyHeaderBorderNormal = Color.FromArgb(13, 225, 11);
        public static Color ControlBorder = Color.LightBlue;

        public static Color FormBorder_Focused = Color.FromArgb(177, 72, 216);
        public static Color FormBorder_Focused_Shadow = Color.FromArgb(17, 32, 116);
        public static Color FormBorder_UnFocused = Color.FromArgb(17, 32, 116);
        public static Color FormBorder_UnFocused_Shadow = Color.FromArgb(17, 32, 116);
        public static Color FormClientBG_Top = Color.FromArgb(245, 250, 255);
        public static Color FormClientBG_Bottom = Color.FromArgb(225, 248, 255);

        public static Color FormCaptionBG_Focused_Top = Color.FromArgb(177, 72, 216);
        public static Color FormCaptionBG_Focused_Bottom = Color.FromArgb(26, 4, 100);
        /// <summary>
        /// An alpha of 200 makes the unfocused caption a partly transparent form of the focused
        /// colors.
        /// </summary>
        public static Color FormCaptionBG_UnFocused_Top = Color.FromArgb(200, 177, 72, 216);
        public static Color FormCaptionBG_UnFocused_Bottom = Color.FromArgb(200, 46, 24, 125);
        public static Color FormCaptionTextBG_Focused_Top = Color.FromArgb(241, 176, 58);
        public static Color FormCaptionTextBG_Focused_Bottom = Color.FromArgb(204, 109, 20);
        public static Color FormCaptionTextBG_UnFocused_Top = Color.FromArgb(128, 128, 128);
        public static Color FormCaptionTextBG_UnFocused_Bottom = Color.FromArgb(100, 100, 100);



        static Colors()
        {
        }

        public static void AffectColorsBySeed(Color seed)
        {
            // c is reset to the seed before each call because ShiftColorAndLightness overwrites
            // its ref argument.
            Color c = seed;
            FormBorder_Focused = FormCaptionBG_Focused_Top = ShiftColorAndLightness(ref c, 0);
            c = seed;
            // One value darkened two steps serves the focused shadow, both unfocused borders and
            // the focused caption bottom.
            FormBorder_Focused_Shadow = FormBorder_UnFocused = FormBorder_UnFocused_Shadow = FormCaptionBG_Focused_Bottom = ShiftColorAndLightness(ref c, -2);
            c = seed;
            // The client background top is lightened three steps, one more than the bottom.
            FormClientBG_Top = ShiftColorAndLightness(ref c, 3);
            c = seed;
            FormClientBG_Bottom = ShiftColorAndLightness(ref c, 2);
            // These are derived after the focused caption colors above are set, reusing them at
            // alpha 200.
            FormCaptionBG_UnFocused_Top = Color.FromArgb(200, FormCaptionBG_Focused_Top);
            FormCaptionBG_UnFocused_Bottom = Color.FromArgb(200, FormCaptionBG_Focused_Bottom);
            // Raised only after all fields are updated, so listeners read the new values.
            if (OnColorSettingChanged != null) OnColorSettingChanged(seed);
        }

        private static Color ShiftColorAndLightness(ref Color seed, int lightnessChangement)
        {
            int shift = 10;
            // Each channel moves up by 10, or down by 10 if that would pass 255. For example,
            // R=250 becomes 240 and R=100 becomes 110.
            int r = seed.R + shift > 255 ? seed.R - shift : seed.R + shift;
            int g = seed.G + shift > 255 ? seed.G - shift : seed.G + shift;
            int b = seed.B + shift > 255 ? seed.B - shift : seed.B + shift;

            // FromArgb with three channels is fully opaque, so any alpha in the seed is dropped.
            seed = Color.FromArgb(r, g, b);
            // A positive count applies ControlPaint.Light that many times. A negative count
            // applies Dark for its absolute value. Zero leaves the shifted color unchanged.
            if (lightnessChangement > 0)
            {
                for (int i = 0; i < lightnessChangement; i++)
                    seed = ControlPaint.Light(seed);
            }
            else if(lightnessChangement < 0)
            {
                for (int i = 0; i > lightnessChangement; i--)
                    seed = ControlPaint.Dark(seed);
            }
            return seed;
        }
    }
}
