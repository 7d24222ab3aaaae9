/*
 * Relays a system broadcast to each logged-in recipient, and skips accounts that are not logged
 * in. Each copy carries the full recipient list and the message, addressed to that user's endpoint
 * from TUser.
 */
using MelleLin.Msgs;
using MelleLin.Net;
using MelleLin.DBService;
using MelleLin.Data;

namespace MelleLin.Server
{
    class Service_SystemBroadcast : ServiceBase
    {
        protected override void OnNetMsg(Network net, Msg msg)
        {
            if (msg.MsgName == MsgName.Common_SystemBroadcast)
                OnMsg_Notify(msg);
        }

        private void OnMsg_Notify(Msg msg)
        {
            MSystemBroadcast m = msg as MSystemBroadcast;

            foreach (long id in m.AccountIDSentTo)
            {
                if (TUser.GetUserOnlineStatus(id) == OnlineStatus.Login)
                {
                    Network.GetSingleton().Send(new MSystemBroadcast(m.AccountIDSentTo, m.BroadcastMsg, TUser.GetIPEndPoint(id)));
                }
            }
        }
    }
}
