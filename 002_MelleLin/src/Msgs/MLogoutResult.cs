/*
 * Server reply to a logout, carrying a flag that says whether the client application should quit,
 * a message text, and the base error. It also implements IUnReliableMsg, which none of the other
 * messages here do.
 */
using System.Net;
using MelleLin;
using MelleLin.Data;
using MelleLin.Gui;
namespace MelleLin.Msgs
{
    public class MLogoutResult : Msg, IUnReliableMsg
    {
        #region --- 构 造 函 数 ---
        public readonly bool QuitApplication;
        public readonly string Message;

        public MLogoutResult(bool quitApplication, string message, IPEndPoint to, string error)
            : base(MsgName.User_LogoutResult, to, error)
        {
            QuitApplication = quitApplication;
            Message = message;
        }
        /// <summary>
        /// QuitApplication is read before Message, matching the write order in ToNetworkPackage.
        /// </summary>
        public MLogoutResult(NetworkPackage package)
            : base(package)
        {
            QuitApplication = package.ReadBool();
            Message = package.ReadString();
        }
        #endregion

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.WriteBool(QuitApplication);
            result.WriteString(Message);
            return result;
        }
    }
}
