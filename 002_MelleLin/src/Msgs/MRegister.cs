/*
 * Registration request to the server, carrying the new user's details as a User record.
 */
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;

namespace MelleLin.Msgs
{
    public class MRegister : Msg
    {
        #region --- 构 造 函 数 ---
        public readonly User RegInfo;

        public MRegister(User regInfo)
            : base(MsgName.User_Register, Ipports.Server)
        {
            RegInfo = regInfo;   
        }
        /// <summary>
        /// On the receiving side, the User record follows the base header and is read into a new
        /// User.
        /// </summary>
        public MRegister(NetworkPackage package)
            : base(package)
        {
            RegInfo = new User();
            RegInfo.ReadFromNetworkPackage(package);
        }

        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            RegInfo.WriteToNetworkPackage(result);
            return result;
        }
    }
}
