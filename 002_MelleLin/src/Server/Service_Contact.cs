/*
 * Handles the contact messages that reach this service: search, add and remove. A search runs
 * TUser.Search and sends one result message per matching user back to the requester. Adding writes
 * friend relations in both directions and notifies each added contact whose endpoint lookup
 * succeeds. Removal deletes only the requester's side of the relation and replies to the requester
 * alone.
 */
using System.Collections.Generic;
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
    class Service_Contact : ServiceBase
    {
        /// <summary>
        /// 处理从网络线程得到的消息
        /// </summary>
        /// <param name="net"></param>
        /// <param name="msg"></param>
        protected override void OnNetMsg(Network net, Msg msg)
        { 
            // Message names other than these three are ignored.
            switch (msg.MsgName)
            {
                case MsgName.Contact_SearchContact:
                    OnMsg_SearchContact(msg);
                    break;
                case MsgName.Contact_Add:
                    OnMsg_AddContact(msg);
                    break;
                case MsgName.Contact_Remove:
                    OnMsg_RemoveContact(msg);
                    break;
            }
        }

        #region 查找对方报文处理
        private void OnMsg_SearchContact(Msg msg)
        {
            MSearchContact curMsg = (MSearchContact)msg;
            List<User> found = TUser.Search(curMsg.SearchKeys);
            foreach (User u in found)
            {
                // An empty search result sends no message at all, so the requester gets no reply.
                Network.GetSingleton().Send(new MSearchContactResult(curMsg.RequireID, u, msg.IPPortFrom));
            }
        }
        #endregion

        #region 请求添加好友报文处理
        private void OnMsg_AddContact(Msg msg)
        {
            MAddContact curMsg = (MAddContact)msg;
            //更新数据库
            TCoupleRelation.Add(curMsg.AccountID, curMsg.ContactAccountIDs, CoupleRelationType.Friend);
            // The requester is confirmed before the reverse relations are written and the contacts
            // are notified.
            Network.GetSingleton().Send(new MAddContactResult(curMsg.AccountID, curMsg.ContactAccountIDs, "", curMsg.IPPortFrom));

            //通知好友我已经将他加入好友啦
            User info = TUser.GetUserInfo(curMsg.AccountID);
            foreach (long id in curMsg.ContactAccountIDs)
            {
                // Each contact also gets the requester as a Friend, which makes the relation
                // mutual.
                TCoupleRelation.Add(id, curMsg.AccountID, CoupleRelationType.Friend);
                IPEndPoint ipport = TUser.GetIPEndPoint(id);
                // A contact whose endpoint lookup returns null gets no notification, though the
                // relation above was still written.
                if (ipport != null)
                {
                    // The contact first receives the requester's profile, then an add result
                    // naming the requester.
                    Network.GetSingleton().Send(new MGetAccountInfoResult(info, ipport));

                    List<long> addedBy = new List<long>(new long[] { curMsg.AccountID });
                    Network.GetSingleton().Send(new MAddContactResult(id, addedBy, null, ipport));
                }
            }
        }
        #endregion

        #region 删除好友
        private void OnMsg_RemoveContact(Msg msg)
        {
            MRemoveContact curMsg = (MRemoveContact)msg;
            //更新数据库
            TCoupleRelation.Remove(curMsg.AccountID, curMsg.ContactAccountIDs, CoupleRelationType.Friend);
            Network.GetSingleton().Send(new MRemoveContactResult(curMsg.AccountID, curMsg.ContactAccountIDs, "", curMsg.IPPortFrom));
        }
        #endregion
    }
}
