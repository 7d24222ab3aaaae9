/*
 * Two messages for building a P2P group: one carries member IDs, the other member endpoints. Each
 * writes its list after the base Msg fields, and its package constructor reads the list back from
 * that same position after base(package) has consumed the base fields.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using System.Collections.Generic;
    using System.Net;

    public class MBuildP2PGroupCS : Msg
    {
        public readonly List<long> P2PGroupMembers;

        public MBuildP2PGroupCS(List<long> p2pGroupMembers, IPEndPoint to) : base(MsgName.Network_BuildP2PGroupCS, to)
        {
            this.P2PGroupMembers = p2pGroupMembers;
        }

        public MBuildP2PGroupCS(NetworkPackage package) : base(package)
        {
            this.P2PGroupMembers = package.ReadLongList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLongList(this.P2PGroupMembers);
            return package;
        }

        /// <summary>
        /// The header from Msg.ToString, then a second line with the member IDs separated by
        /// spaces.
        /// </summary>
        public override string ToString()
        {
            string header = base.ToString();
            string members = "   ";
            foreach (long memberID in this.P2PGroupMembers)
            {
                members = members + memberID.ToString() + " ";
            }
            return (header + "\r\n   消息" + "内容" + members);
        }
    }

    public class MBuildP2PGroupSC : Msg
    {
        /// <summary>
        /// Member endpoints, written with WriteIPEndPointList and read back with
        /// ReadIPEndPointList.
        /// </summary>
        public readonly List<IPEndPoint> P2PGroupMembers;

        public MBuildP2PGroupSC(List<IPEndPoint> p2pGroupMembers, IPEndPoint to) : base(MsgName.Network_BuildP2PGroupSC, to)
        {
            this.P2PGroupMembers = p2pGroupMembers;
        }

        public MBuildP2PGroupSC(NetworkPackage package) : base(package)
        {
            this.P2PGroupMembers = package.ReadIPEndPointList();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteIPEndPointList(this.P2PGroupMembers);
            return package;
        }

        /// <summary>
        /// Appends each endpoint as "   IPEndPoint:" followed by its text, so an empty list leaves
        /// the content part empty.
        /// </summary>
        public override string ToString()
        {
            string header = base.ToString();
            string members = "";
            foreach (IPEndPoint point in this.P2PGroupMembers)
            {
                members = members + "   IPEndPoint:" + point;
            }
            return (header + "\r\n   消息" + "内容" + members);
        }
    }
}
