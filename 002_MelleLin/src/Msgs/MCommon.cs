/*
 * Wraps an arbitrary NetworkPackage as the payload of a Common message, written after the base Msg
 * fields and read back as one value.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using System.Net;

    public class MCommon : Msg
    {
        public NetworkPackage Data;

        public MCommon(NetworkPackage data, IPEndPoint to) : base(MsgName.Common, to)
        {
            this.Data = data;
        }

        public MCommon(NetworkPackage package) : base(package)
        {
            package.Read(out this.Data);
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.Write(this.Data);
            return package;
        }
    }
}
