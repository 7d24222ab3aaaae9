/*
 * Login request addressed to the server, carrying account text, password and the requested online
 * status. The package constructor reads the fields after the base Msg header in the same order
 * that ToNetworkPackage writes them; the status travels as an int.
 */
using MelleLin.Data;

namespace MelleLin.Msgs
{
    public class MLogin : Msg
    {
        public readonly string Account;
        public readonly string PSW;
        public readonly OnlineStatus OnlineStatus;

        public MLogin(string account, string password, OnlineStatus onlineStatus)
            : base(MsgName.User_Login, Ipports.Server)
        {
            Account = account;
            PSW = password;
            OnlineStatus = onlineStatus;
        }

        public MLogin(NetworkPackage package)
            : base(package)
        {
            package.Read(out Account);
            package.Read(out PSW);
            OnlineStatus = (OnlineStatus)package.ReadInt();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.Write(Account);
            package.Write(PSW);
            package.WriteInt((int)OnlineStatus);

            return package;
        }
    }
}
