/*
 * A Network_DigHoleFeedback message with no payload; its override returns the base package
 * unchanged.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using System.Net;

    public class MUdpDigHoleFeedback : Msg
    {
        public MUdpDigHoleFeedback(IPEndPoint to) : base(MsgName.Network_DigHoleFeedback, to)
        {
        }

        public MUdpDigHoleFeedback(NetworkPackage package) : base(package)
        {
        }

        public override NetworkPackage ToNetworkPackage()
        {
            return base.ToNetworkPackage();
        }
    }
}
