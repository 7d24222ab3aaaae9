/*
 * Server reply to an account update, carrying the resulting User record and an error string for
 * the base message.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MModifyAccountInfoResult : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly User Account;

        public MModifyAccountInfoResult(User account, IPEndPoint to, string error)
            : base(MsgName.User_ModifyAccountInfoResult, to, error)
        {
            Account = account;
        }
        public MModifyAccountInfoResult(NetworkPackage package)
            : base(package)
        {
            Account = new User();
            Account.ReadFromNetworkPackage(package);
        }
        #endregion

        /// <summary>
        /// Account is written without a null check, so the sender must supply a User even when only
        /// an error is being reported.
        /// </summary>
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            Account.WriteToNetworkPackage(result);
            return result;
        }
    }
}
