/*
 * Packs a peer's WAN and LAN endpoints into one string and parses it back. The list constructor
 * takes both addresses from the first entry and the ports from every entry, producing
 * "wanIP-wanPorts-lanIP-lanPorts" with each port followed by ';'. The Ipports property splits that
 * string on '-' and rebuilds the list. LanIP, WanIP, LanPorts, WanPorts and IsInNat reparse it on
 * each access. The static Ipports class holds a fixed server endpoint and a localhost lookup.
 */
namespace MelleLin.Data
{
    using MelleLin.Misc;
    using System;
    using System.Collections.Generic;
    using System.Net;

    public class PeerPoint
    {
        /// <summary>
        /// The encoded peer string; ToString and the IPEndPoint property expose it unchanged.
        /// </summary>
        private string _peerName;

        public PeerPoint()
        {
        }

        public PeerPoint(string peerName)
        {
            this._peerName = peerName;
        }

        public PeerPoint(IPEndPointExList ipports)
        {
            string wanIP = ipports[0].WAN.Address.ToString();
            string lanIP = ipports[0].LAN.Address.ToString();
            string wanPorts = "";
            string lanPorts = "";
            foreach (IPEndPointEx ipport in ipports)
            {
                wanPorts = wanPorts + ipport.WAN.Port.ToString() + ";";
                lanPorts = lanPorts + ipport.LAN.Port.ToString() + ";";
            }
            this._peerName = string.Format("{0}-{1}-{2}-{3}", new object[] { wanIP, wanPorts, lanIP, lanPorts });
        }

        public override string ToString()
        {
            return this._peerName;
        }

        public string IPEndPoint
        {
            get
            {
                return this._peerName;
            }
            set
            {
                this._peerName = value;
            }
        }

        public IPEndPointExList Ipports
        {
            get
            {
                IPEndPointExList list = new IPEndPointExList();
                string[] parts = this._peerName.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                IPAddress wanAddress = IPAddress.Parse(parts[0]);
                int[] wanPorts = ConvertEx.ToIntList(parts[1]).ToArray();
                IPAddress lanAddress = IPAddress.Parse(parts[2]);
                int[] lanPorts = ConvertEx.ToIntList(parts[3]).ToArray();
                // WAN and LAN ports are paired by position, so unequal counts return null rather
                // than a partial list.
                if (wanPorts.Length != lanPorts.Length)
                {
                    return null;
                }
                for (int i = 0; i < wanPorts.Length; i++)
                {
                    IPEndPointEx item = new IPEndPointEx {
                        WAN = new System.Net.IPEndPoint(wanAddress, wanPorts[i]),
                        LAN = new System.Net.IPEndPoint(lanAddress, lanPorts[i])
                    };
                    list.Add(item);
                }
                return list;
            }
        }

        /// <summary>
        /// True when the first entry's LAN and WAN address strings differ.
        /// </summary>
        public bool IsInNat
        {
            get
            {
                return (this.LanIP != this.WanIP);
            }
        }

        public string LanIP
        {
            get
            {
                if (this.Ipports.Count <= 0)
                {
                    return "";
                }
                return this.Ipports[0].LAN.Address.ToString();
            }
        }

        /// <summary>
        /// The LAN ports joined with ';' and with the trailing ';' removed, e.g. "6000;6001"; an
        /// empty list gives "".
        /// </summary>
        public string LanPorts
        {
            get
            {
                string ports = "";
                foreach (IPEndPointEx ipport in this.Ipports)
                {
                    ports = ports + ipport.LAN.Port.ToString() + ";";
                }
                if (ports.Length > 0)
                {
                    ports = ports.Remove(ports.Length - 1);
                }
                return ports;
            }
        }

        public string WanIP
        {
            get
            {
                if (this.Ipports.Count <= 0)
                {
                    return "";
                }
                return this.Ipports[0].WAN.Address.ToString();
            }
        }

        public string WanPorts
        {
            get
            {
                string ports = "";
                foreach (IPEndPointEx ipport in this.Ipports)
                {
                    ports = ports + ipport.WAN.Port.ToString() + ";";
                }
                if (ports.Length > 0)
                {
                    ports = ports.Remove(ports.Length - 1);
                }
                return ports;
            }
        }
    }

    public static class Ipports
    {
        /// <summary>
        /// Fixed loopback endpoint that MReportPeerIPPort always sends to.
        /// </summary>
        public static System.Net.IPEndPoint Server = ConvertEx.ToIPEndPoint("127.0.0.1:9000");
        public static System.Net.IPEndPoint Unknown = null;

        /// <summary>
        /// Resolves "localhost" through DNS on every read and returns the first address, or null
        /// when none come back.
        /// </summary>
        public static System.Net.IPAddress LocalIP
        {
            get
            {
                System.Net.IPAddress[] hostAddresses = Dns.GetHostAddresses("localhost");
                if (hostAddresses.Length > 0)
                {
                    return hostAddresses[0];
                }
                return null;
            }
        }
    }
}
