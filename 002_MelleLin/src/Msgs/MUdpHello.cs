/*
 * A UdpHello message with no fields beyond those of Msg.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using MelleLin.Misc;
    using System.Net;

    public class MUdpHello : Msg
    {
        public MUdpHello(IPEndPoint to) : base(MsgName.UdpHello, to)
        {
        }

        public MUdpHello(NetworkPackage package) : base(package)
        {
        }
    }
}
