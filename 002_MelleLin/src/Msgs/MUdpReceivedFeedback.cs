/*
 * Reports which message IDs have been received, as a list of longs written after the base Msg
 * fields and read back from the same place.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using MelleLin.Misc;
    using System.Collections.Generic;
    using System.Net;

    public class MUdpReceivedFeedback : Msg
    {
        public readonly List<long> ReceivedMsgIDs;

        public MUdpReceivedFeedback(List<long> ids, IPEndPoint to) : base(MsgName.UdpReceivedFeedback, to)
        {
            this.ReceivedMsgIDs = ids;
        }

        public MUdpReceivedFeedback(NetworkPackage package) : base(package)
        {
            this.ReceivedMsgIDs = package.ReadLongList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLongList(this.ReceivedMsgIDs);
            return package;
        }

        /// <summary>
        /// The ID list is rendered through ConvertEx.ToString on a second line after the header.
        /// </summary>
        public override string ToString()
        {
            string header = base.ToString();
            string content = "ReceivedMsgIDs：" + ConvertEx.ToString(this.ReceivedMsgIDs);
            return (header + "\r\n   消息" + "内容" + content);
        }
    }
}
