/*
 * A static cache for images, icons, cursors, music streams and solid brushes, plus shared pens.
 * File resources are looked up under Resources subfolders of the startup directory and stored in
 * one shared dictionary keyed by full path, so each file is loaded only once. A missing file
 * returns null and is not cached, so it is checked again on the next call. Cached images, icons,
 * cursors and brushes are shared between callers, so disposing one affects everyone who uses it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;

namespace MelleLin.ResourceManager
{
    public static class ResMgr
    {
        static Dictionary<string, object> _resBuffering = new Dictionary<string, object>();
        static Dictionary<Color, SolidBrush> _solidBrush = new Dictionary<Color, SolidBrush>();
        static string _imagePath;
        static string _musicPath;
        static string _videoPath;
        static string _cursorPath;

        public static Pen PenDarkGray2 = new Pen(Color.DarkGray, 2f);
        static Pen _penLightGray1Dot;

        #region "私有辅助方法"

        static string ApplicationStartupPath
        {
            get { return Application.StartupPath; }
        }

        static string ImagePath
        {
            get
            {
                // Built on first use and then kept. The trailing separator lets callers append a
                // bare file name.
                if (_imagePath == null)
                    _imagePath = Path.Combine(ApplicationStartupPath, "Resources", "Image") + Path.DirectorySeparatorChar;
                return _imagePath;
            }
        }
        static string MusicPath
        {
            get
            {
                if (_musicPath == null)
                    _musicPath = Path.Combine(ApplicationStartupPath, "Resources", "Music") + Path.DirectorySeparatorChar;
                return _musicPath;
            }
        }
        public static string VideoPath
        {
            get
            {
                if (_videoPath == null)
                    _videoPath = Path.Combine(ApplicationStartupPath, "Resources", "Video") + Path.DirectorySeparatorChar;
                return _videoPath;
            }
        }
        public static string CursorPath
        {
            get
            {
                if (_cursorPath == null)
                    _cursorPath = Path.Combine(ApplicationStartupPath, "Resources", "Cursor") + Path.DirectorySeparatorChar;
                return _cursorPath;
            }
        }

        private static bool CheckFileExist(string fileFullPath)
        {
            if (!File.Exists(fileFullPath))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region "公有静态方法"

        public static Image GetImage(string fileName)
        {
            string fileFullPath = ImagePath + fileName;
            // The key is the full path, so the same file name under different resource folders
            // gets separate entries.
            if (_resBuffering.ContainsKey(fileFullPath))
                return _resBuffering[fileFullPath] as Image;
            // 文件不存在时不应该报错，因为这个图片要显示给用户
            if (!CheckFileExist(fileFullPath)) return null;

            Image img = Image.FromFile(fileFullPath);
            // 加入缓冲
            _resBuffering.Add(fileFullPath, img);
            return img;
        }

        public static Icon GetIcon(string fileName)
        {
            string fileFullPath = ImagePath + fileName;
            if (_resBuffering.ContainsKey(fileFullPath))
                return _resBuffering[fileFullPath] as Icon;
            // 文件不存在时不应该报错，因为这个图片要显示给用户
            if (!CheckFileExist(fileFullPath)) return null;

            Icon icon = new Icon(fileFullPath);
            // 加入缓冲
            _resBuffering.Add(fileFullPath, icon);
            return icon;
        }

        public static Cursor GetCursor(string fileName)
        {
            string fileFullPath = CursorPath + fileName;
            if (_resBuffering.ContainsKey(fileFullPath))
                return _resBuffering[fileFullPath] as Cursor;
            // 文件不存在时不应该报错，因为这个图片要显示给用户
            if (!CheckFileExist(fileFullPath)) return null;

            Cursor cursor = new Cursor(fileFullPath);
            // 加入缓冲
            _resBuffering.Add(fileFullPath, cursor);
            return cursor;
        }

        public static System.IO.Stream GetMusic(string fileName)
        {
            string fileFullPath = MusicPath + fileName;
            if (_resBuffering.ContainsKey(fileFullPath))
                return new MemoryStream((_resBuffering[fileFullPath] as MemoryStream).ToArray());
            // 文件不存在时不应该报错，因为这个图片要显示给用户
            if (!CheckFileExist(fileFullPath)) return null;

            // The first caller receives the cached stream itself, and later callers receive copies
            // of it.
            MemoryStream stream = new MemoryStream(File.ReadAllBytes(fileFullPath));
            // 加入缓冲
            _resBuffering.Add(fileFullPath, stream);
            return stream;
        }

        public static SolidBrush GetSolidBrush(Color clr)
        {
            // One brush per colour is kept for as long as the process runs. Color equality also
            // compares names, so a named colour and the same ARGB value get separate brushes.
            if (_solidBrush.ContainsKey(clr))
                return _solidBrush[clr];

            SolidBrush sbr = new SolidBrush(clr);
            _solidBrush[clr] = sbr;
            return sbr;
        }

        public static Pen GetPenLightGray1Dot()
        {
            // Created on first request and then shared by all callers.
            if (_penLightGray1Dot == null)
            {
                _penLightGray1Dot = new Pen(Color.LightGray, 1);
                _penLightGray1Dot.DashStyle = DashStyle.Dot;
            }
            return _penLightGray1Dot;
        }
        #endregion
    }
}
