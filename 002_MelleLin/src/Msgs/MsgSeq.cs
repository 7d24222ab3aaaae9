/*
 * Base for messages that carry a sequence ID. Newly built messages take the next value from a
 * counter that each subclass supplies through s_NetworkPakcageIDGen. Messages rebuilt from a
 * package keep the ID stored in it, which sits right after the base fields.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;

    public abstract class MsgSeq : Msg
    {
        public readonly long NetworkPackageID;
        public abstract long s_NetworkPakcageIDGen { get; set; }

        public MsgSeq(MsgName name, System.Net.IPEndPoint to, string error) : base(name, to, error)
        {
            this.NetworkPackageID = this.GenNetworkPackageID();
        }

        public MsgSeq(NetworkPackage package) : base(package)
        {
            this.NetworkPackageID = package.ReadLong();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(this.NetworkPackageID);
            return package;
        }

        /// <summary>
        /// Returns the current counter value and advances it by one, wrapping from long.MaxValue to
        /// long.MinValue. For example, a counter of 7 yields ID 7 and leaves 8.
        /// </summary>
        public long GenNetworkPackageID()
        {
            long id = s_NetworkPakcageIDGen;
            s_NetworkPakcageIDGen = (s_NetworkPakcageIDGen == long.MaxValue) ? long.MinValue : (s_NetworkPakcageIDGen + 1L);
            return id;
        }
    }
}
