/*
 * Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary) that MiscFunc.CreateShortCut
 * calls; Mono has no COM. Compiled into the MelleLin library. CreateShortcut hands back a shortcut
 * whose Save writes a desktop-entry text file at the given path, holding the target, the working
 * folder and the description. The path is a Windows one, so its backslashes become this system's
 * separator.
 */
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string _path;
            public Shortcut(string path) { _path = path.Replace('\\', Path.DirectorySeparatorChar); }
            public string Description { get; set; }
            public string TargetPath { get; set; }
            public int WindowStyle { get; set; }
            public string WorkingDirectory { get; set; }

            public void Save()
            {
                File.WriteAllLines(_path, new string[] {
                    "[Desktop Entry]", "Type=Application", "Name=" + Path.GetFileNameWithoutExtension(_path),
                    "Comment=" + Description, "Exec=" + TargetPath, "Path=" + WorkingDirectory });
            }
        }
    }
}
