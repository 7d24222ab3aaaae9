/*
 * Loads images, icons, cursors and music from folders under the application startup directory. It
 * also keeps every loaded object, along with brushes and pens keyed by their drawing settings, in
 * static dictionaries for the life of the process. Each file getter builds the full path from a
 * lazily computed folder and returns the cached entry for that path if there is one. Otherwise it
 * returns null when the file is missing, or loads and caches the file. Callers therefore share one
 * instance per file or per drawing setting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace OrderEditor {
    internal class ResMgr {
        /// <summary>
        /// Keyed by full path; one dictionary holds every resource kind, and each getter casts the
        /// cached object back with as.
        /// </summary>
        private static Dictionary<string, object> _resBuffering = new Dictionary<string, object>();
        private static Dictionary<Color, SolidBrush> _solidBrush = new Dictionary<Color, SolidBrush>();
        /// <summary>
        /// Nested by color, then width, then dash style, so each distinct triple maps to exactly
        /// one Pen.
        /// </summary>
        private static Dictionary<Color, Dictionary<float, Dictionary<DashStyle, Pen>>> _pens = new Dictionary<Color, Dictionary<float, Dictionary<DashStyle, Pen>>>();

        private static string ApplicationStartupPath {
            get { return Application.StartupPath; }
        }

        private static string _imagePath;
        private static string ImagePath {
            get {
                if (_imagePath == null) {
                    // Built once from Application.StartupPath; the trailing backslash lets getters
                    // append a bare file name, so "a.png" becomes the startup path plus
                    // \Resources\Image\a.png.
                    _imagePath = ApplicationStartupPath + @"\Resources\Image\";
                }
                return _imagePath;
            }
        }

        private static string _musicPath;
        private static string MusicPath {
            get {
                if (_musicPath == null) {
                    _musicPath = ApplicationStartupPath + @"\Resources\Music\";
                }
                return _musicPath;
            }
        }

        private static string _videoPath;
        public static string VideoPath {
            get {
                if (_videoPath == null) {
                    _videoPath = ApplicationStartupPath + @"\Resources\Video\";
                }
                return _videoPath;
            }
        }

        private static string _cursorPath;
        public static string CursorPath {
            get {
                if (_cursorPath == null) {
                    _cursorPath = ApplicationStartupPath + @"\Resources\Cursor\";
                }
                return _cursorPath;
            }
        }

        private static bool CheckFileExist(string fileFullPath) {
            if (!System.IO.File.Exists(fileFullPath)) {
                return false;
            }
            return true;
        }

        public static Image GetImage(string fileName) {
            string fileFullPath = ImagePath + fileName;

            // A cache hit skips the existence check, so a file deleted after its first load is
            // still served from memory.
            if (_resBuffering.ContainsKey(fileFullPath)) return _resBuffering[fileFullPath] as Image;

            // Missing files return null and are not cached, so a later call checks the disk again.
            if (!CheckFileExist(fileFullPath)) {
                return null;
            }

            // Image.FromFile keeps the file open while the image exists, and the cached image
            // lives for the whole process.
            Image image = Image.FromFile(fileFullPath);
            _resBuffering.Add(fileFullPath, image);
            return image;
        }

        public static Icon GetIcon(string fileName) {
            string fileFullPath = ImagePath + fileName;

            if (_resBuffering.ContainsKey(fileFullPath)) return _resBuffering[fileFullPath] as Icon;
            if (!CheckFileExist(fileFullPath)) {
                return null;
            }

            Icon icon = new Icon(fileFullPath);
            _resBuffering.Add(fileFullPath, icon);
            return icon;
        }

        public static Cursor GetCursor(string fileName) {
            string fileFullPath = CursorPath + fileName;

            if (_resBuffering.ContainsKey(fileFullPath)) return _resBuffering[fileFullPath] as Cursor;
            if (!CheckFileExist(fileFullPath)) {
                return null;
            }

            Cursor cursor = new Cursor(fileFullPath);
            _resBuffering.Add(fileFullPath, cursor);
            return cursor;
        }

        public static Stream GetMusic(string fileName) {
            string fileFullPath = MusicPath + fileName;

            if (_resBuffering.ContainsKey(fileFullPath)) {
                // 缓存的流可能已被上一个调用者读到末尾, 从头交出
                Stream buffered = _resBuffering[fileFullPath] as Stream;
                // All callers share this one Stream instance and its Position.
                buffered.Position = 0;
                return buffered;
            }
            if (!CheckFileExist(fileFullPath)) {
                return null;
            }

            // Reading all the bytes into a MemoryStream leaves no file handle open and lets the
            // cached stream be rewound for each caller.
            Stream music = new MemoryStream(System.IO.File.ReadAllBytes(fileFullPath));
            _resBuffering.Add(fileFullPath, music);
            return music;
        }

        public static SolidBrush GetSolidBrush(Color clr) {
            // One brush per color; every caller receives the same shared instance.
            if (_solidBrush.ContainsKey(clr)) {
                return _solidBrush[clr];
            }
            SolidBrush brush = new SolidBrush(clr);
            _solidBrush[clr] = brush;
            return brush;
        }
        public static Pen GetPen(Color clr, float penWidth, DashStyle dashStyle) {
            if (!_pens.ContainsKey(clr)) {
                _pens[clr] = new Dictionary<float, Dictionary<DashStyle, Pen>>();
            }

            // Width is an exact float key, so widths that differ only by rounding get separate
            // pens.
            if (!_pens[clr].ContainsKey(penWidth)) {
                _pens[clr][penWidth] = new Dictionary<DashStyle, Pen>();
            }

            if (!_pens[clr][penWidth].ContainsKey(dashStyle)) {
                // The Pen constructor takes no dash style, so it is set right after creation,
                // before the pen is first returned.
                _pens[clr][penWidth][dashStyle] = new Pen(clr, penWidth);
                _pens[clr][penWidth][dashStyle].DashStyle = dashStyle;
            }
            return _pens[clr][penWidth][dashStyle];
        }
    }
}
