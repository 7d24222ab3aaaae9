/*
 * Handles a request to form a peer-to-peer group. It resolves the requested members' account ids
 * to endpoints through TUser, then sends each resolved member an MBuildP2PGroupSC built from the
 * full endpoint list, which includes that member, and that member's endpoint. All other message
 * names are ignored.
 */
using System.Collections.Generic;
using MelleLin.Net;
using MelleLin.Msgs;
using MelleLin.DBService;
using System.Net;
using MelleLin.Data;

namespace MelleLin.Server
{
    class Service_P2P : ServiceBase
    {
        protected override void OnNetMsg(Network net, Msg msg)
        {
            if (msg.MsgName == MsgName.Network_BuildP2PGroupCS)
            {
                MBuildP2PGroupCS m = msg as MBuildP2PGroupCS;
                List<IPEndPoint> ipportP2PGroupMembers;
                TUser.GetIPEndPoint(m.P2PGroupMembers, out ipportP2PGroupMembers);
                foreach (IPEndPoint ipportP2PGroupMember in ipportP2PGroupMembers)
                    net.Send(new Msgs.MBuildP2PGroupSC(ipportP2PGroupMembers, ipportP2PGroupMember));
            }
        }
    }
}
