/*
 * Request to the server for friends' information, carrying the account numbers whose details the
 * client already holds.
 */
using System.Collections.Generic;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MGetFriendsInfo : Msg
    {
        #region --- 构 造 函 数 ---

        public readonly List<long> FriendsInfoAlreadyKnown;
        public MGetFriendsInfo(List<long> friendsInfoAlreadyKnown)
            : base(MsgName.User_GetFriendsInfo, Ipports.Server)
        {
            FriendsInfoAlreadyKnown = friendsInfoAlreadyKnown;
        }
        /// <summary>
        /// ReadLongList must mirror the WriteLongList call in ToNetworkPackage, and the list comes
        /// right after the base header.
        /// </summary>
        public MGetFriendsInfo(NetworkPackage package)
            : base(package)
        {
            FriendsInfoAlreadyKnown = package.ReadLongList();
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteLongList(FriendsInfoAlreadyKnown);
            return result;
        }
    }
}
