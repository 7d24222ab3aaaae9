/*
 * Request to the server for one account's details, serialized as the base header followed by a
 * single long account number.
 */
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;
namespace MelleLin.Msgs
{
    public class MGetAccountInfo : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly long AccountToGet;

        public MGetAccountInfo(long accountToGet)
            : base(MsgName.User_GetAccountInfo, Ipports.Server)
        {
            this.AccountToGet = accountToGet;
        }
        /// <summary>
        /// Rebuilds the request from a received package; the long must come directly after the base
        /// header to match ToNetworkPackage.
        /// </summary>
        public MGetAccountInfo(NetworkPackage package)
            :base(package)
        {
            this.AccountToGet = package.ReadLong();
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteLong(AccountToGet);
            return result;
        }
    }
}
