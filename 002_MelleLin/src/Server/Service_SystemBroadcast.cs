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

        private void OnMsg_Notify(Msg m)
        {
            MSystemBroadcast msg = m as MSystemBroadcast;

            foreach (long id in msg.AccountIDSentTo)
            {
                if (TUser.GetUserOnlineStatus(id) == OnlineStatus.Login)
                {
                    MSystemBroadcast m2 = new MSystemBroadcast(msg.AccountIDSentTo, msg.BroadcastMsg, TUser.GetIPEndPoint(id));
                    Network.GetSingleton().Send(m2);
                }
            }
        }
    }
}
