/*
 * Delivers chat messages. When the recipient is not logged out, the chat is forwarded to their
 * stored endpoint; when they are logged out, only its text is saved as a leave-word. Messages for
 * unknown accounts are dropped.
 */
using MelleLin.Server;
using System.Windows.Forms;
using System.Net;
using MelleLin.Net;
using System.Net.Sockets;
using MelleLin.Misc;
using MelleLin.Data;
using MelleLin.DBService;
using MelleLin.Msgs;
using MelleLin.DataMgr;



namespace MelleLin.Server
{
    class Service_LeaveWord : ServiceBase
    {        
        protected override void OnNetMsg(Network net,Msg msg)
        {            
            if (msg.MsgName == MsgName.Common_Chat)
                OnMsg_LeaveWord(msg);
        }

        #region 留言处理
        private void OnMsg_LeaveWord(Msg msg)
        {
            MChat curMsg = (MChat)msg;
            User info = TUser.GetUserInfo(curMsg.AccountTo);
            if (info == null)
                return;

            // Any state other than Logout counts as reachable, and a new MChat addressed to the
            // stored endpoint is sent.
            if (info.OnlineStatus != OnlineStatus.Logout)
            {
                // 转发之
                Network.GetSingleton().Send(
                    new MChat(curMsg.AccountFrom, curMsg.AccountTo, curMsg.Data, info.IPEndPoint));
                return;
            }
            else
            {
                // Only the text is stored, together with the sender and recipient IDs.
                TLeaveWord.Add(curMsg.AccountFrom, curMsg.AccountTo, curMsg.Data.Text); 
            }
        }

        #endregion
    }
}
