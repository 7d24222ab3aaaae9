namespace MelleLin.Data
{
    using MelleLin.Misc;
    using System;
    using System.Collections.Generic;
    using System.Net;

    public class PeerPoint
    {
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
            string str = ipports[0].WAN.Address.ToString();
            string str2 = ipports[0].LAN.Address.ToString();
            string str3 = "";
            string str4 = "";
            foreach (IPEndPointEx nex in ipports)
            {
                str3 = str3 + nex.WAN.Port.ToString() + ";";
                str4 = str4 + nex.LAN.Port.ToString() + ";";
            }
            this._peerName = string.Format("{0}-{1}-{2}-{3}", new object[] { str, str3, str2, str4 });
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
                string[] strArray = this._peerName.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                IPAddress address = IPAddress.Parse(strArray[0]);
                int[] numArray = ConvertEx.ToIntList(strArray[1]).ToArray();
                IPAddress address2 = IPAddress.Parse(strArray[2]);
                int[] numArray2 = ConvertEx.ToIntList(strArray[3]).ToArray();
                if (numArray.Length != numArray2.Length)
                {
                    return null;
                }
                for (int i = 0; i < numArray.Length; i++)
                {
                    IPEndPointEx item = new IPEndPointEx {
                        WAN = new System.Net.IPEndPoint(address, numArray[i]),
                        LAN = new System.Net.IPEndPoint(address2, numArray2[i])
                    };
                    list.Add(item);
                }
                return list;
            }
        }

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

        public string LanPorts
        {
            get
            {
                string str = "";
                foreach (IPEndPointEx nex in this.Ipports)
                {
                    str = str + nex.LAN.Port.ToString() + ";";
                }
                if (str.Length > 0)
                {
                    str = str.Remove(str.Length - 1);
                }
                return str;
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
                string str = "";
                foreach (IPEndPointEx nex in this.Ipports)
                {
                    str = str + nex.WAN.Port.ToString() + ";";
                }
                if (str.Length > 0)
                {
                    str = str.Remove(str.Length - 1);
                }
                return str;
            }
        }
    }

    public static class Ipports
    {
        public static System.Net.IPEndPoint Server = ConvertEx.ToIPEndPoint("127.0.0.1:9000");
        public static System.Net.IPEndPoint Unknown = null;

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
