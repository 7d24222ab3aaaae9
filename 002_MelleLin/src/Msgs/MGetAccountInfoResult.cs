/*
 * Server reply carrying one User record to the given endpoint; the User is written after the base
 * header and read back into a fresh User.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MGetAccountInfoResult : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly User Info;

        
        public MGetAccountInfoResult(User info, IPEndPoint to)
            : base(MsgName.User_GetAccountInfoResult, to)
        {
            Info = info;
        }

        public MGetAccountInfoResult(NetworkPackage package)
            : base(package)
        {
            Info = new User();
            Info.ReadFromNetworkPackage(package);
        }
        #endregion

        /// <summary>
        /// When Info is null, an empty User is written instead, so the receiving constructor still
        /// finds a User record to read.
        /// </summary>
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            (Info ?? new User()).WriteToNetworkPackage(result);
            return result;
        }
    }
}
