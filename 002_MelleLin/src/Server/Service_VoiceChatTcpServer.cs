/*
 * A ServiceBase subclass whose OnNetMsg override does nothing, so it stays subscribed to network
 * messages but ignores them all.
 */
using System.Windows.Forms;
using MelleLin.Net;
using MelleLin.Msgs;
using MelleLin.Gui;
using MelleLin.Data;
using System.Management;
using MelleLin.Server;
using System.Drawing.Imaging;

namespace MelleLin.Server
{
	class Service_VoiceChatTcpServer : ServiceBase
	{
		protected override void OnNetMsg(Network net, Msg msg)
		{
		}
	}
}
