/*
 * A serializable broadcast payload of an image, text and URL. WriteToNetworkPackage and
 * ReadFromNetworkPackage use the same order (image, text, then URL), and both must keep it so a
 * written package reads back correctly.
 */
using System;
using System.Drawing;

namespace MelleLin.Data
{
    [Serializable]
    public class BroadcastMsg : INetworkPackageSupport
    {
        public Image Img;
        public string Text;
        public string URL;

        /// <summary>
        /// The empty constructor leaves all fields null so an instance can be created first and
        /// then filled by ReadFromNetworkPackage.
        /// </summary>
        public BroadcastMsg()
        {
        }

        public BroadcastMsg(Image img, string txt, string url)
        {
            this.Img = img;
            this.Text = txt;
            this.URL = url;
        }

        #region INetworkPackageSupport Members

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteImage(this.Img);
            package.WriteString(this.Text);
            package.WriteString(this.URL);
        }

        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            this.Img = package.ReadImage();
            this.Text = package.ReadString();
            this.URL = package.ReadString();
        }      

        #endregion
    }
}
