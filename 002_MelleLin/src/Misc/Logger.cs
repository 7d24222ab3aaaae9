/*
 * Keeps what the program logs (Write) in memory, each line stamped with the time; Save writes the
 * kept lines to a file named after the program in the Log folder beside the exe, and
 * OpenLogFileFolder opens that folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    public static class Logger
    {
        private static readonly List<string> s_lines = new List<string>();

        public static string LogFileFolder
        {
            get { return Path.Combine(Application.StartupPath, "Log"); }
        }

        public static void Write(string text)
        {
            lock (s_lines)
                s_lines.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text);
        }

        public static void Write(Exception e)
        {
            Write(e.ToString());
        }

        /// <summary>
        /// 保存log到文件，返回文件路径；clear为true时保存后清空
        /// </summary>
        public static string Save(string name, bool clear)
        {
            Directory.CreateDirectory(LogFileFolder);
            string path = Path.Combine(LogFileFolder, name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
            lock (s_lines)
            {
                File.AppendAllLines(path, s_lines);
                if (clear)
                    s_lines.Clear();
            }
            return path;
        }

        public static void OpenLogFileFolder()
        {
            Directory.CreateDirectory(LogFileFolder);
            Process.Start(LogFileFolder);
        }
    }
}
