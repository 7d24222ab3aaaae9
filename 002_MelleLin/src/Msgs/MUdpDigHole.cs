/*
 * A Network_DigHole message with no payload; its package holds only the base Msg fields.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using System.Net;

    public class MUdpDigHole : Msg
    {
        public MUdpDigHole(IPEndPoint to) : base(MsgName.Network_DigHole, to)
        {
        }

        public MUdpDigHole(NetworkPackage package) : base(package)
        {
        }

        public override NetworkPackage ToNetworkPackage()
        {
            return base.ToNetworkPackage();
        }
    }
}
