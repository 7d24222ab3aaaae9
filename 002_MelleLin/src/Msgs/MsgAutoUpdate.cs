using System.Collections.Generic;
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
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

        public MFileShare_DownloadFile(List<string> fileName, IPEndPoint to)
            : base(MsgName.FileShare_DownloadFile, to)
        {
            this.FileNames = fileName;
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
}
