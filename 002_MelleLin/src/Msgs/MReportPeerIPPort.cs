/*
 * Messages for reporting a peer's endpoints. The report always goes to Ipports.Server and carries
 * the LAN endpoint and a peer name string. The feedback carries a peer name to a chosen endpoint.
 * Both implement IUnReliableMsg.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using System.Net;

    public class MReportPeerIPPort : Msg, IUnReliableMsg
    {
        public readonly string IPEndPoint;
        public readonly System.Net.IPEndPoint LANIpPort;

        /// <summary>
        /// No destination parameter: every report is addressed to Ipports.Server.
        /// </summary>
        public MReportPeerIPPort(System.Net.IPEndPoint lanIpPort, string peerName) : base(MsgName.Network_ReportPeerIPPort, Ipports.Server)
        {
            this.LANIpPort = lanIpPort;
            this.IPEndPoint = peerName;
        }

        /// <summary>
        /// Reads the LAN endpoint before the name, the order ToNetworkPackage writes them.
        /// </summary>
        public MReportPeerIPPort(NetworkPackage package) : base(package)
        {
            this.LANIpPort = package.ReadIPEndPoint();
            this.IPEndPoint = package.ReadString();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteIPEndPoint(this.LANIpPort);
            package.WriteString(this.IPEndPoint);
            return package;
        }

        /// <summary>
        /// Shows the base header plus IPPortFrom when it is set, not the LAN endpoint or peer name
        /// fields.
        /// </summary>
        public override string ToString()
        {
            string text = base.ToString();
            if (base.IPPortFrom != null)
            {
                text = text + "\r\n   消息内容" + base.IPPortFrom.ToString();
            }
            return text;
        }
    }

    public class MReportPeerIPPortFeedback : Msg, IUnReliableMsg
    {
        public readonly string FeedbackPeerName;

        /// <summary>
        /// Carries only the peer name string after the base fields.
        /// </summary>
        public MReportPeerIPPortFeedback(string feedbackPeerName, IPEndPoint to) : base(MsgName.Network_ReportPeerIPPortFeedback, to)
        {
            this.FeedbackPeerName = feedbackPeerName;
        }

        public MReportPeerIPPortFeedback(NetworkPackage package) : base(package)
        {
            this.FeedbackPeerName = package.ReadString();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteString(this.FeedbackPeerName);
            return package;
        }

        public override string ToString()
        {
            string header = base.ToString();
            string content = " IPEndPoint " + this.FeedbackPeerName;
            return (header + "\r\n   消息" + "内容" + content);
        }
    }
}
