/*
 * Answers each Common_GetInfoFromXmlDB message with the children TXml finds under the requested
 * path, sent back to the asker; other messages are ignored.
 */
using MelleLin.Net;
using MelleLin.Msgs;
using MelleLin.DBService;

namespace MelleLin.Server
{
    class Service_XmlDBQuery : ServiceBase
    {
        protected override void OnNetMsg(Network net, Msg msg)
        {
            if (msg.MsgName == MsgName.Common_GetInfoFromXmlDB)
            {
                MGetInfoFromXmlDB m = msg as MGetInfoFromXmlDB;
                net.Send(new MGetInfoFromXmlDBResult(m.XmlPath, TXml.GetChilds(m.XmlPath), m.IPPortFrom));
            }
        }
    }
}
