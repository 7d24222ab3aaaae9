using System.Collections.Generic;
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
    /// <summary>
    /// 系统广播：发给AccountIDSentTo中的账户
    /// </summary>
    public class MSystemBroadcast : Msg
    {
        public readonly List<long> AccountIDSentTo;
        public readonly BroadcastMsg BroadcastMsg;

        public MSystemBroadcast(List<long> accountIDSentTo, BroadcastMsg broadcastMsg, IPEndPoint to)
            : base(MsgName.Common_SystemBroadcast, to)
        {
            this.AccountIDSentTo = accountIDSentTo;
            this.BroadcastMsg = broadcastMsg;
        }
        public MSystemBroadcast(NetworkPackage package)
            : base(package)
        {
            this.AccountIDSentTo = package.ReadLongList();
            this.BroadcastMsg = new BroadcastMsg();
            this.BroadcastMsg.ReadFromNetworkPackage(package);
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLongList(this.AccountIDSentTo);
            this.BroadcastMsg.WriteToNetworkPackage(package);
            return package;
        }
    }
}
