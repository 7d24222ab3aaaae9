/*
 * Handles the server's account messages: login, logout, registration, password fetch, reading and
 * changing account info, and the friend list. OnNetMsg switches on each message's name and hands
 * it to a handler. Each handler reads and writes the TUser, TLeaveWord and TCoupleRelation tables
 * and answers the sender's endpoint through the Network singleton. Whether an account is online is
 * kept per account with its endpoint, and the constructor marks every account logged out. Login
 * and logout both end by pushing the account's new status to its friends' endpoints.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MelleLin.Net;
using MelleLin.Msgs;
using MelleLin.Data;
using MelleLin.DBService;

namespace MelleLin.Server
{
    class Service_Account : ServiceBase
    {
        public Service_Account()
        {
            // Runs once, when the service is built, so that login state stored before this run
            // does not make accounts look online.
            TUser.SetAllLogout();
        }

        protected override void OnNetMsg(Network net, Msg msg)
        {
            switch (msg.MsgName)
            {
                case MsgName.User_Login:
                    OnMsg_Login(msg);
                    break;
                case MsgName.User_Logout:
                    OnMsg_Logout(msg);
                    break;
                case MsgName.TellMyAccount:
                    // This message gets no reply. It only binds the account to the sender's
                    // endpoint, which OnMsg_GetFriendsInfo later uses to find who is asking.
                    TUser.SetLogin(((MTellMyAccount)msg).Account, msg.IPPortFrom);
                    break;
                case MsgName.User_Register:
                    OnMsg_Register(msg);
                    break;
                case MsgName.User_FetchPassword:
                    OnMsg_FetchPassword(msg);
                    break;
                case MsgName.User_GetAccountInfo:
                    // An unknown account is still answered, and the client gets a User whose
                    // Account is 0.
                    Network.GetSingleton().Send(new MGetAccountInfoResult(TUser.GetUserInfo(((MGetAccountInfo)msg).AccountToGet), msg.IPPortFrom));
                    break;
                case MsgName.User_ModifyAccountInfo:
                    OnMsg_ModifyAccountInfo(msg);
                    break;
                case MsgName.User_GetFriendsInfo:
                    OnMsg_GetFriendsInfo(msg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 告诉在线的好友这个帐户现在的在线状态
        /// </summary>
        void TellFriends(long account)
        {
            UserOnlineInfo info = TUser.GetUserOnlineInfo(account);
            // Each endpoint in the dictionary gets one message carrying the same status record.
            // Friends that GetFriendsIPPorts leaves out get nothing.
            foreach (IPEndPoint ipport in TUser.GetFriendsIPPorts(account).Values)
                Network.GetSingleton().Send(new MGetFriendsInfoResult(info, ipport));
        }

        void OnMsg_Login(Msg msg)
        {
            MLogin m = msg as MLogin;

            //帐号可以是帐户ID、Email或QQ
            User u = null;
            long id;
            // A numeric text is tried as an account ID first. Only if no account has that ID, or
            // the text is not a number, does it fall back to Email and then QQ. So a numeric QQ
            // number that is also some account's ID logs into that account.
            if (long.TryParse(m.Account, out id))
                u = TUser.GetUserInfo(id);
            if (u == null)
                u = TUser.GetUserInfoByEmail(m.Account);
            if (u == null)
                u = TUser.GetUserInfoByQQ(m.Account);

            // An unknown account and a wrong password give the same error and an empty User
            // (Account 0), so the reply does not tell them apart. PSW is compared exactly as
            // stored, so the client must send the same hashed form.
            if (u == null || u.Password != m.PSW)
            {
                Network.GetSingleton().Send(new MLoginResult(new User(), "帐号或密码错误", m.IPPortFrom));
                return;
            }

            TUser.SetLogin(u.Account, m.IPPortFrom);
            // The reply re-reads the account after SetLogin rather than sending u, so it carries
            // what SetLogin stored.
            Network.GetSingleton().Send(new MLoginResult(TUser.GetUserInfo(u.Account), null, m.IPPortFrom));

            //离线时的留言
            foreach (LeaveWordData lw in TLeaveWord.GetLeaveWordsForSpecialAccount(u.Account).Values)
                Network.GetSingleton().Send(new MChat(lw.From, lw.To, new ChatData(lw.Content), m.IPPortFrom));
            // The words are read, sent and then removed, so each reaches the client at one login
            // only. They go out after the login result, which the client therefore sees first.
            TLeaveWord.RemoveLeaveWordsForSpecialAccount(u.Account);

            // Friends are told last, once the account is marked online, so the status they receive
            // is Login.
            TellFriends(u.Account);
        }

        void OnMsg_Logout(Msg msg)
        {
            MLogout m = msg as MLogout;
            // The status is cleared before TellFriends so that friends receive Logout. The reply
            // goes to the sending endpoint and echoes m.Force.
            TUser.SetLogout(m.Account);
            TellFriends(m.Account);
            Network.GetSingleton().Send(new MLogoutResult(m.Force, null, m.IPPortFrom, null));
        }

        void OnMsg_Register(Msg msg)
        {
            MRegister m = msg as MRegister;
            // Only Email is checked for an earlier registration. A second request with the same
            // Email is refused with account 0.
            if (TUser.IsEmailExist(m.RegInfo.Email))
            {
                Network.GetSingleton().Send(new MRegisterResult(0, "该Email已经被注册", m.IPPortFrom));
                return;
            }
            // Whatever AddAccount returns is sent as the new account number.
            Network.GetSingleton().Send(new MRegisterResult(TUser.AddAccount(m.RegInfo), null, m.IPPortFrom));
        }

        void OnMsg_FetchPassword(Msg msg)
        {
            MFetchPassword m = msg as MFetchPassword;
            User u = TUser.GetUserInfo(m.Account);
            string error = null;
            if (u == null)
                error = "帐户不存在";
            else if (u.Email != m.SafeEmail)
                error = "Email和注册时的不一致";
            else
            {
                try
                {
                    // A result equal to the account's Email counts as success, and any other
                    // returned text is passed back as the error. An exception becomes the failure
                    // text plus its message, and the password stays unchanged when mailing fails.
                    string sent = TUser.FetchPassword(m.Account, false);
                    if (sent != u.Email)
                        error = sent;
                }
                catch (Exception e)
                {
                    error = "发送失败！" + e.Message;
                }
            }
            Network.GetSingleton().Send(new MFetchPasswordResult(error, m.IPPortFrom));
        }

        void OnMsg_ModifyAccountInfo(Msg msg)
        {
            MModifyAccountInfo m = msg as MModifyAccountInfo;
            // On success the reply re-reads the stored account. On failure it echoes the client's
            // own info with the error.
            if (TUser.ModifyAccountInfo(m.Info))
                Network.GetSingleton().Send(new MModifyAccountInfoResult(TUser.GetUserInfo(m.Info.Account), m.IPPortFrom, null));
            else
                Network.GetSingleton().Send(new MModifyAccountInfoResult(m.Info, m.IPPortFrom, "修改失败"));
        }

        void OnMsg_GetFriendsInfo(Msg msg)
        {
            MGetFriendsInfo m = msg as MGetFriendsInfo;
            // The sender's account is found from the text of its endpoint, not from the message.
            // The connection must therefore first be bound by login or TellMyAccount.
            long userID = TUser.GetUserID(m.IPPortFrom.ToString());
            List<long> friends = TCoupleRelation.GetRUsers(userID, CoupleRelationType.Friend);

            UserList details = new UserList();
            // Online info covers every friend, but details go only to friends missing from
            // FriendsInfoAlreadyKnown, and null counts as none known. For example, friends {A, B}
            // with A listed give online info for A and B and details for B only.
            foreach (long id in friends)
                if (m.FriendsInfoAlreadyKnown == null || !m.FriendsInfoAlreadyKnown.Contains(id))
                {
                    User u = TUser.GetUserInfo(id);
                    // A friend whose account no longer reads back is left out of the details.
                    if (u != null) details.Add(u);
                }
            Network.GetSingleton().Send(new MGetFriendsInfoResult(TUser.GetUserOnlineInfo(friends), details, m.IPPortFrom));
        }
    }
}
