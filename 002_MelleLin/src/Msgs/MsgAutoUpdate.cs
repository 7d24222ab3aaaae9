/*
 * Defines request and reply messages for file sharing and auto-update. Each class has two
 * constructors: one takes the payload and a destination endpoint for sending, and the other
 * rebuilds the message from a received NetworkPackage. Each ToNetworkPackage writes its fields
 * after the base message fields, in exactly the order the package constructor reads them. Changing
 * the order or type of a field on one side breaks decoding on the other.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
    /// <summary>
    /// Carries no payload beyond the base message, so its ToNetworkPackage adds nothing.
    /// </summary>
    public class MFileShare_GetFileList : Msg
    {
        public MFileShare_GetFileList(IPEndPoint to)
            : base(MsgName.FileShare_GetFileList, to)
        {
        }
        public MFileShare_GetFileList(NetworkPackage package)
            : base(package)
        {

        }

        public override NetworkPackage ToNetworkPackage()
        {
            return base.ToNetworkPackage();
        }
    }

    public class MFileShare_GetFileListResult : Msg
    {
        public readonly long AccountFrom;
        /// <summary>
        /// The initializer is replaced in both constructors, by the caller's dictionary or by the
        /// one read from the package.
        /// </summary>
        public readonly Dictionary<string, string> FileList = new Dictionary<string, string>();

        public MFileShare_GetFileListResult(long accountFrom, Dictionary<string, string> fileList, IPEndPoint to)
            : base(MsgName.FileShare_GetFileListResult, to)
        {
            this.AccountFrom = accountFrom;
            this.FileList = fileList;
        }
        public MFileShare_GetFileListResult(NetworkPackage package)
            : base(package)
        {
            this.AccountFrom = package.ReadLong();
            this.FileList = package.ReadString2StringDictionary();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(this.AccountFrom);
            package.WriteString2StringDictionary(this.FileList);
            return package;
        }
    }

    public class MFileShare_DownloadFile : Msg
    {
        public readonly List<string> FileNames;

        public MFileShare_DownloadFile(List<string> fileNames, IPEndPoint to)
            : base(MsgName.FileShare_DownloadFile, to)
        {
            this.FileNames = fileNames;
        }
        public MFileShare_DownloadFile(NetworkPackage package)
            : base(package)
        {
            this.FileNames = package.ReadStringList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteStringList(this.FileNames);
            return package;
        }
    }

    public class MFileShare_DownloadFileResult : Msg
    {
        public readonly long AccountFrom;
        public readonly string FileName;
        /// <summary>
        /// The raw bytes travel as one WriteBytes/ReadBytes field, after the sender account and
        /// file name.
        /// </summary>
        public readonly byte[] FilePartData;

        public MFileShare_DownloadFileResult(long accountFrom, string fileName, byte[] filePartData, IPEndPoint to)
            : base(MsgName.FileShare_DownloadFileResult, to)
        {
            this.AccountFrom = accountFrom;
            this.FileName = fileName;
            this.FilePartData = filePartData;
        }
        public MFileShare_DownloadFileResult(NetworkPackage package)
            : base(package)
        {
            this.AccountFrom = package.ReadLong();
            this.FileName = package.ReadString();
            this.FilePartData = package.ReadBytes();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(this.AccountFrom);
            package.WriteString(this.FileName);
            package.WriteBytes(this.FilePartData);

            return package;
        }
    }

    /// <summary>
    /// 客户端查询最新版本
    /// </summary>
    public class MAutoUpdate_GetNewVersionInfo : Msg
    {
        public readonly string ClientRunningVersionNum;

        public MAutoUpdate_GetNewVersionInfo(string clientRunningVersionNum, IPEndPoint to)
            : base(MsgName.AutoUpdate_GetNewVersionInfo, to)
        {
            this.ClientRunningVersionNum = clientRunningVersionNum;
        }
        public MAutoUpdate_GetNewVersionInfo(NetworkPackage package)
            : base(package)
        {
            this.ClientRunningVersionNum = package.ReadString();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteString(this.ClientRunningVersionNum);
            return package;
        }
    }

    /// <summary>
    /// 通知客户端有新版本了：新版本号，要下载的文件（URL和修改时间）
    /// </summary>
    public class MAutoUpdate_NewVersionNotification : Msg
    {
        public readonly string NewVersionNum;
        /// <summary>
        /// Maps update file URLs to their last modification time, and may be null on either side.
        /// </summary>
        public readonly Dictionary<string, DateTime> UpdateFileList;
        public readonly bool ForceUpdate;

        public MAutoUpdate_NewVersionNotification(string newVersionNum, Dictionary<string, DateTime> updateFileList, bool forceUpdate, IPEndPoint to)
            : base(MsgName.AutoUpdate_NewVersionNotification, to)
        {
            this.NewVersionNum = newVersionNum;
            this.UpdateFileList = updateFileList;
            this.ForceUpdate = forceUpdate;
        }
        public MAutoUpdate_NewVersionNotification(NetworkPackage package)
            : base(package)
        {
            this.NewVersionNum = package.ReadString();
            int count = package.ReadInt();
            // A negative count means the sender had a null list, so UpdateFileList stays null
            // rather than becoming an empty dictionary.
            if (count >= 0)
            {
                this.UpdateFileList = new Dictionary<string, DateTime>();
                for (int i = 0; i < count; i++)
                    this.UpdateFileList[package.ReadString()] = package.ReadDateTime();
            }
            this.ForceUpdate = package.ReadBool();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteString(this.NewVersionNum);
            package.WriteInt(this.UpdateFileList == null ? -1 : this.UpdateFileList.Count);
            if (this.UpdateFileList != null)
                foreach (KeyValuePair<string, DateTime> pair in this.UpdateFileList)
                {
                    package.WriteString(pair.Key);
                    package.WriteDateTime(pair.Value);
                }
            package.WriteBool(this.ForceUpdate);
            return package;
        }
    }
}
