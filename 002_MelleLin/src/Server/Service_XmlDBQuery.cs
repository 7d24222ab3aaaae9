using MelleLin.Net;
using MelleLin.Msgs;

namespace MelleLin.Server
{
    class Service_XmlDBQuery : ServiceBase
    {
        protected override void OnNetMsg(Network net, Msg msg)
        {
        }
    }
}
