using System.Collections.Generic;
using System.Net;

namespace MelleLin.Data
{
    /// <summary>
    /// 一个端口的外网(WAN)地址和内网(LAN)地址
    /// </summary>
    public class IPEndPointEx
    {
        public IPEndPoint WAN;
        public IPEndPoint LAN;
    }

    public class IPEndPointExList : List<IPEndPointEx>
    {
    }
}
