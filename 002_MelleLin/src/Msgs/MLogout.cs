/*
 * Request to the server to log an account out, sending a Force flag together with the account
 * number.
 */
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MLogout : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly long Account;
        public readonly bool Force;

        public MLogout(long account, bool force)
            : base(MsgName.User_Logout, Ipports.Server)
        {
            Account = account;
            Force = force;
        }
        /// <summary>
        /// Reads the account and then the Force bool, the same order ToNetworkPackage writes them
        /// after the base header.
        /// </summary>
        public MLogout(NetworkPackage package)
            : base(package)
        {
            Account = package.ReadLong();
            Force = package.ReadBool();
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteLong(Account);
            result.WriteBool(Force);
            return result;
        }
    }
}
