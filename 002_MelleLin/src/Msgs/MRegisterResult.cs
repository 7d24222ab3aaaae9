/*
 * Server reply to a registration, carrying the assigned account number as a long plus the base
 * error string.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MRegisterResult : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly long NewAccount;

        public MRegisterResult(long newAccount, string error, IPEndPoint to)
            : base(MsgName.User_RegisterResult, to, error)
        {
            NewAccount = newAccount;
        }
        /// <summary>
        /// NewAccount is the only field after the base header, read as a long to match
        /// ToNetworkPackage.
        /// </summary>
        public MRegisterResult(NetworkPackage package)
            : base(package)
        {
            NewAccount = package.ReadLong();
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteLong(NewAccount);
            return result;
        }
    }
}
