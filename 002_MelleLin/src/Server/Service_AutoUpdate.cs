/*
 * Answers a client's version query by comparing its running version with the first line of a
 * version file on the server. If the client is older, the reply lists every file under the update
 * folder as a download URL with its last-write time. Paths come from appSettings when present,
 * with relative paths resolved against the executable's directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using MelleLin.Msgs;
using MelleLin.Net;
using MelleLin.Misc;

namespace MelleLin.Server
{
    class Service_AutoUpdate : ServiceBase
    {
        // 取自服务器App.config的appSettings，未设置时用原值；相对路径在exe所在目录下
        private static readonly string AutoUpdateFolder = Setting("AutoUpdateFolder", "D:\\Files\\Web\\EduClient\\AutoUpdate");
        private static readonly string NewVersionInfoFile = Setting("NewVersionInfoFile", "D:\\Files\\Web\\EduClient\\AutoUpdate.ini");
        private static readonly string AutoUpdateBaseURL = ConfigurationManager.AppSettings["AutoUpdateBaseURL"] ?? "http://www.eduportal.example/EduClient/AutoUpdate";

        /// <summary>
        /// A relative setting is combined with the application base directory. An absolute setting
        /// is returned as given, because Path.Combine keeps a rooted second argument.
        /// </summary>
        private static string Setting(string name, string defaultPath)
        {
            string s = ConfigurationManager.AppSettings[name];
            return s == null ? defaultPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, s);
        }

        protected override void OnNetMsg(Network net, Msg msg)
        {
            if (msg.MsgName == MsgName.AutoUpdate_GetNewVersionInfo)
                OnMsg_GetNewVersionInfo(msg);
        }

        private void OnMsg_GetNewVersionInfo(Msg msg)
        {           
            // With the folder or version file missing, or the file empty, the request is dropped
            // and the client gets no reply.
            if (!Directory.Exists(AutoUpdateFolder) || !File.Exists(NewVersionInfoFile))
                return;

            MAutoUpdate_GetNewVersionInfo m = msg as MAutoUpdate_GetNewVersionInfo;

            string[] txtLines = File.ReadAllLines(NewVersionInfoFile);
            if (txtLines.Length <= 0)
                return;                

            string latestVersion = txtLines[0];
            Dictionary<string, DateTime> updateFileList = new Dictionary<string, DateTime>();
            // Both strings must parse as System.Version, or the constructor throws. The comparison
            // is numeric per component, so 1.10 counts as newer than 1.9.
            if (new Version(m.ClientRunningVersionNum) < new Version(latestVersion))
            {
                string[] files = Directory.GetFiles(AutoUpdateFolder, "*.*", SearchOption.AllDirectories);
                foreach (string f in files)
                {
                    // Swaps the folder prefix for the base URL and turns backslashes into slashes.
                    // For example, AutoUpdateFolder\sub\a.dll becomes AutoUpdateBaseURL/sub/a.dll.
                    string url = f.Replace(AutoUpdateFolder, AutoUpdateBaseURL);
                    url = url.Replace("\\", "/");
                    updateFileList[url] = File.GetLastWriteTime(f);
                }
            }

            // A reply is always sent once this point is reached, with ForceUpdate false. When the
            // client is already current, the file list is empty.
            Network.GetSingleton().Send(new MAutoUpdate_NewVersionNotification(latestVersion, updateFileList, false, m.IPPortFrom));
        }
    }
}
