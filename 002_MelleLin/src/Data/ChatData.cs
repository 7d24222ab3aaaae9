/*
 * Holds one chat message's text, color, font and a map from images to their positions in the text,
 * and writes or reads these through a NetworkPackage.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using MelleLin.Misc;
namespace MelleLin.Data
{
    [Serializable]
    public class ChatData : INetworkPackageSupport
    {
        public string Text = "";

        public Color TextForeColor = Color.Black;
        public Font TextFont = SystemFonts.DefaultFont;

        /// <summary>
        /// 图像和图像所在文本位置的对应表
        /// key是图像，value是图像在文本中的位置
        /// </summary>
        public Dictionary<Image, int> Images;

        public ChatData()
        { }

        public ChatData(string text)
        {
            this.Text = text;
        }

        public ChatData(string text, Color textForeColor, Font textFont, Dictionary<Image, int> images)
        {
            this.Text = text;

            this.TextForeColor = textForeColor;
            this.TextFont = textFont;

            this.Images = images;
        }

        /// <summary>
        /// Prefixes the text with a colon, so the text "hi" gives ":hi".
        /// </summary>
        public override string ToString()
        {
            return ":" + Text;
        }



        #region INetworkPackageSupport 成员

        /// <summary>
        /// Writes text, color, font, then images; ReadFromNetworkPackage reads them in that same
        /// order, so the two methods must change together. Images is null unless the full
        /// constructor set it.
        /// </summary>
        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteString(Text);
            package.WriteColor(TextForeColor);
            package.WriteFont(TextFont);
            package.WriteImage2IntDictionay(Images, false);
        }

        public void ReadFromNetworkPackage(NetworkPackage package)
        { 
            Text = package.ReadString();
            TextForeColor = package.ReadColor();
            TextFont = package.ReadFont();
            Images = package.ReadImage2IntDictionay();
        }

        #endregion
    }
}
