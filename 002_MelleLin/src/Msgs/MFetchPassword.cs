/*
 * Client request to the server to recover an account's password, carrying the account number and
 * the safe email address.
 */
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;


namespace MelleLin.Msgs
{
    public class MFetchPassword : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly long Account;
        public readonly string SafeEmail;

        public MFetchPassword(long account, string safeEmail)
            : base(MsgName.User_FetchPassword, Ipports.Server)
        {
            Account = account;
            SafeEmail = safeEmail; 
        }

        /// <summary>
        /// Reads the account and then the email after the base header, the same order
        /// ToNetworkPackage writes them, so the two methods must change together.
        /// </summary>
        public MFetchPassword(NetworkPackage package)
            : base(package)
        {
            Account = package.ReadLong();
            SafeEmail = package.ReadString(); 
        }

        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteLong(Account);
            result.WriteString(SafeEmail);
            return result;
        }
    }
}
