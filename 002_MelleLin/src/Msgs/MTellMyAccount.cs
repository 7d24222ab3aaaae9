/*
 * Message that carries one account number to a given endpoint. The package constructor reads the
 * account after the base Msg header, exactly where ToNetworkPackage writes it.
 */
using System.Net;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.Msgs
{
    public class MTellMyAccount : Msg
    {
        public readonly long Account;
        public MTellMyAccount(long account, IPEndPoint to)
            : base(MsgName.TellMyAccount, to)
        {
            Account = account;
        }

        public MTellMyAccount(NetworkPackage package)
            : base(package)
        {
            Account = package.ReadLong();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(Account);

            return package;
        }
    }
}
