/*
 * General helpers. They check whether a form must be recreated and make deep copies through binary
 * serialization. They also add, remove or check an entry in the machine-wide Windows Run registry
 * key, and create a shell shortcut through the Windows Script Host COM library.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace MelleLin.Misc
{
    public static class MiscFunc
    {
        public static bool NeedToNewForm(Form form)
        {
            // A null or disposed form cannot be shown again, so the caller has to construct a new
            // one.
            if (form == null || form.IsDisposed)
                return true;
            return false;
        }

        /// <summary>
        /// 获得任意一个对象的副本
        /// </summary>
        public static object Clone(object source)
        {
            if (source == null) return null;

            // The copy is a full deep copy of the object graph. Serialize throws if any object in
            // it is not serializable.
            BinaryFormatter bf = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            using (MemoryStream mem = new MemoryStream())
            {
                bf.Serialize(mem, source);
                // The stream is rewound so Deserialize reads from the first byte written.
                mem.Position = 0;
                return bf.Deserialize(mem);
            }
        }

        public static void RunWhenStart(bool started, string name, string path)
        {
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            // CreateSubKey opens the Run key, or creates it if absent. Writes under LocalMachine
            // need administrative rights.
            Microsoft.Win32.RegistryKey runKey = localMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            if (started)
            {
                try
                {
                    // Errors from SetValue or DeleteValue are swallowed, so the caller gets no
                    // sign of success.
                    runKey.SetValue(name, path);
                }
                catch (Exception) { }
                finally
                {
                    localMachine.Close();
                }
            }
            else
            {
                try
                {
                    if (runKey.GetValue(name)!=null)
                    {
                        runKey.DeleteValue(name, false);
                    }
                }
                catch (Exception) { }
                finally
                {
                    localMachine.Close();
                }
            }
        }

        public static bool IsRunWhenStart(string name, string path)
        {
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey runKey = localMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            bool run = false;
            try
            {
                // True only when the stored value is a string equal to path. A missing value or a
                // different path gives false.
                run=runKey.GetValue(name) as string == path;
            }
            catch (Exception) { }
            finally
            {
                localMachine.Close();
            }
            return run;
        }

        public static void CreateShortCut(
            string folderToPlaceShortcut,
            string shortCutName,
            string shortCutDescription,
            string shortCutTargetFullPath)
        {
            if (!Directory.Exists(folderToPlaceShortcut))
                Directory.CreateDirectory(folderToPlaceShortcut);

            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
            // The name is appended to the folder with a backslash. Windows Script Host expects it
            // to end in .lnk.
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(folderToPlaceShortcut + "\\" + shortCutName);
            shortcut.Description = shortCutDescription;
            shortcut.TargetPath = shortCutTargetFullPath;
            // Style 1 opens the target in a normal window.
            shortcut.WindowStyle = 1;
            // The working directory is this application's startup folder, not the target's folder.
            shortcut.WorkingDirectory = Application.StartupPath;
            shortcut.Save();
        }
    }
}
