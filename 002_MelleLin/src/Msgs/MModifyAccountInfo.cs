/*
 * Request to the server to update an account, sending a full User record after the base header.
 */
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MModifyAccountInfo : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly User Info;

        public MModifyAccountInfo(User info)
            : base(MsgName.User_ModifyAccountInfo, Ipports.Server)
        {
            Info = info;
        }

        public MModifyAccountInfo(NetworkPackage package)
            : base(package)
        {
            Info = new User();
            Info.ReadFromNetworkPackage(package);
        }

        #endregion

        /// <summary>
        /// Info is written directly, so it must be non-null; the receiver rebuilds it into a fresh
        /// User.
        /// </summary>
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            Info.WriteToNetworkPackage(result);
            return result;
        }
    }
}
