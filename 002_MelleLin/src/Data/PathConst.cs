/*
 * Builds paths under the application's startup folder. Each folder getter creates the folder if it
 * is missing before returning it, so callers get a directory that exists. Per-account data lives
 * in a folder named after the account number. The chat history folder and the config file both sit
 * inside that account folder.
 */
using System.IO;
using System.Windows.Forms;

namespace MelleLin.Data
{
    public static class PathConst
    {
        /// <summary>
        /// Held as a trailing-separator path so file names can be appended directly.
        /// </summary>
        private static string _downloadSavePath = Application.StartupPath + "\\Download\\";
        public static string DownloadSavePath
        {
            get
            {
                if (!Directory.Exists(_downloadSavePath))
                    Directory.CreateDirectory(_downloadSavePath);
                return _downloadSavePath;
            }
        }

        private static string _headerFileFolder = Application.StartupPath + "\\Resources\\Header\\";
        public static string HeaderFileFolder
        {
            get
            {
                if (!Directory.Exists(_headerFileFolder))
                    Directory.CreateDirectory(_headerFileFolder);
                return _headerFileFolder;
            }
        }


        /// <summary>
        /// For account 123 this returns &lt;startup&gt;\123\ and creates that folder on first use.
        /// </summary>
        public static string GetUserDataFolder(long accountID)
        {
            string folder = Application.StartupPath + "\\" + accountID.ToString() + "\\";
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetUserDataFolder_ChatHistory(long accountID)
        {
            string folder = GetUserDataFolder(accountID) + "\\ChatHistory\\";
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetUserDataFilePath_ConfigFile(long accountID)
        {
            // For account 123 this gives <startup>\123\123.cfg. GetUserDataFolder creates the
            // folder, but the file itself is not created here.
            return GetUserDataFolder(accountID) + accountID.ToString() + ".cfg";
        }
    }
}
