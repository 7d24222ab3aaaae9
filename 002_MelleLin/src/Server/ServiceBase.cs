/*
 * Base for server message handlers: subscribes OnNetMsg to the shared Network when built and
 * unsubscribes on Dispose; the base OnNetMsg throws, so subclasses must override it.
 */
using System;
using MelleLin.Net;
using MelleLin.Msgs;

namespace MelleLin.Server
{
	class ServiceBase : IDisposable
	{
		public ServiceBase()
		{
			Network.GetSingleton().OnMsg += OnNetMsg;
		}
		public virtual void Dispose()
		{
			Network.GetSingleton().OnMsg -= OnNetMsg;
		}

		protected virtual void OnNetMsg(Network net, Msg msg)
		{
			throw new Exception();
		}
		

	}
}
