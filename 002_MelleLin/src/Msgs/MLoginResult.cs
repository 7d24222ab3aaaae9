/*
 * Server reply to a login, carrying the account's User record plus an error string kept by the
 * base message.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MLoginResult : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly User AccountInfo;



        public MLoginResult(User accountInfo, string error, IPEndPoint to)
            : base(MsgName.User_LoginResult, to, error)
        {
            AccountInfo = accountInfo;
        }

        /// <summary>
        /// On the receiving side AccountInfo is a new User filled from the package, so it is never
        /// null there.
        /// </summary>
        public MLoginResult(NetworkPackage package)
            : base(package)
        {
            AccountInfo = new User();
            AccountInfo.ReadFromNetworkPackage(package);
        }

        #endregion

        /// <summary>
        /// AccountInfo is written without a null check, so the sender must supply a User even when
        /// reporting an error.
        /// </summary>
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            AccountInfo.WriteToNetworkPackage(result);
            return result;
        }
    }
}
