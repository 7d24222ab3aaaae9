/*
 * Chat message carrying sender and receiver account numbers and a ChatData body. One constructor
 * builds it for sending to an endpoint, and the other rebuilds it from a received package.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using MelleLin.Data;
using System.Net;

namespace MelleLin.Msgs
{
    public class MChat : Msg
    {
        public readonly long AccountFrom;
        public readonly long AccountTo;
        public readonly ChatData Data;

        #region Constructing Func
        public MChat(long accountFrom, long accountTo, ChatData data, IPEndPoint to)
            : base(MsgName.Common_Chat, to)
        {
            this.AccountFrom = accountFrom;
            this.AccountTo = accountTo;
            this.Data = data;
        }
        public MChat(NetworkPackage package)
            : base(package)
        {
            // Reads after the base constructor has run, in the same order ToNetworkPackage writes
            // after the base data: sender, receiver, then the ChatData body.
            this.AccountFrom = package.ReadLong();
            this.AccountTo = package.ReadLong();
            this.Data = new ChatData();
            Data.ReadFromNetworkPackage(package);
        }
        #endregion
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(AccountFrom);
            package.WriteLong(AccountTo);
            Data.WriteToNetworkPackage(package);
            return package;
        }
        public override string ToString()
        {
            // Renders as the sender number, the Chinese word for "says" and a colon, then
            // ChatData's own ToString.
            return AccountFrom.ToString() + "说:" + Data.ToString();
        }
    }
}
