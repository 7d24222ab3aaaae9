using System;
using System.Collections.Generic;
using System.IO;
using MelleLin.Msgs;
using MelleLin.Net;
using MelleLin.Misc;

namespace MelleLin.Server
{
    class Service_AutoUpdate : ServiceBase
    {
        private const string AutoUpdateFolder = "D:\\Files\\Web\\EduClient\\AutoUpdate";
        private const string NewVersionInfoFile = "D:\\Files\\Web\\EduClient\\AutoUpdate.ini";
        private const string AutoUpdateBaseURL = "http://www.eduportal.example/EduClient/AutoUpdate";

        protected override void OnNetMsg(Network net, Msg msg)
        {
        }

        private void OnMsg_GetNewVersionInfo(Msg msg)
        {           
            if (!Directory.Exists(AutoUpdateFolder) || !File.Exists(NewVersionInfoFile))
                return;

            MAutoUpdate_GetNewVersionInfo m = msg as MAutoUpdate_GetNewVersionInfo;

            string[] txtLines = File.ReadAllLines(NewVersionInfoFile);
            if (txtLines.Length <= 0)
                return;                

            string latestVersion = txtLines[0];
            Dictionary<string, DateTime> updateFileList = new Dictionary<string, DateTime>();
            if (new Version(m.ClientRunningVersionNum) < new Version(latestVersion))
            {
                string[] files = Directory.GetFiles(AutoUpdateFolder, "*.*", SearchOption.AllDirectories);
                foreach (string f in files)
                {
                    string f1 = f.Replace(AutoUpdateFolder, AutoUpdateBaseURL);
                    f1 = f1.Replace("\\", "/");
                    updateFileList[f1] = File.GetLastWriteTime(f);
                }
            }

            Network.GetSingleton().Send(new MAutoUpdate_NewVersionNotification(latestVersion, updateFileList, false, m.IPPortFrom));
        }
    }
}
