/*
 * Server reply with friends' online states and detail records. ToNetworkPackage writes the online
 * list and then the detail list, and the package constructor reads them back in that order into
 * new lists.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;


namespace MelleLin.Msgs
{
    public class MGetFriendsInfoResult : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly UserOnlineInfoList FriendsOnlineInfo;
        public readonly UserList FriendsDetailInfo;
        
        public MGetFriendsInfoResult(UserOnlineInfoList friendsOnlineInfo, UserList friendsDetailInfo, IPEndPoint to)
            : base(MsgName.User_GetFriendsInfoResult, to)
        {
            FriendsOnlineInfo = friendsOnlineInfo;
            FriendsDetailInfo = friendsDetailInfo;
        }

        /// <summary>
        /// Single-friend form: the online list holds just this entry and the detail list starts
        /// empty, so both lists are non-null when serialized.
        /// </summary>
        public MGetFriendsInfoResult(UserOnlineInfo friendOnlineInfo, IPEndPoint to)
            : base(MsgName.User_GetFriendsInfoResult, to)
        {
            FriendsOnlineInfo = new UserOnlineInfoList();
            FriendsOnlineInfo.Add(friendOnlineInfo);
            FriendsDetailInfo = new UserList();
        }

        /// <summary>
        /// Online info is read first and details second, matching the write order in
        /// ToNetworkPackage.
        /// </summary>
        public MGetFriendsInfoResult(NetworkPackage package)
            : base(package)
        {
            FriendsOnlineInfo = new UserOnlineInfoList();
            FriendsOnlineInfo.ReadFromNetworkPackage(package);
         
            FriendsDetailInfo = new UserList();
            FriendsDetailInfo.ReadFromNetworkPackage(package);          
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            FriendsOnlineInfo.WriteToNetworkPackage(result);
            FriendsDetailInfo.WriteToNetworkPackage(result);
            return result;
        }
    }
}
