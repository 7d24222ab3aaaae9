/*
 * A process-wide TCP transport. Two background threads poll about once per millisecond. One
 * accepts pending connections on every port given to ListenPort. The other reads
 * Int32-length-prefixed packets from any client with data, turns them into Msg objects through
 * MsgFactory, and raises OnMsg. Outgoing messages go through Send, which reuses or opens a
 * connection keyed by the endpoint's string form and raises OnMsgSending after writing. Both
 * threads and both public entry points share _tcpClients, which maps each client to its remote
 * endpoint string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MelleLin.Msgs;
using MelleLin.Data;

namespace MelleLin.Net
{
    public class Network
    {
        private Dictionary<int, TcpListener> _tcpListeners = new Dictionary<int, TcpListener>();
        /// <summary>
        /// The value is null for an accepted connection until its first data arrives and its remote
        /// endpoint is recorded.
        /// </summary>
        private Dictionary<TcpClient, string> _tcpClients = new Dictionary<TcpClient, string>();

        private Thread _threadListenPort;
        private Thread _threadListenMsg;
        private bool _threadListenPort_Running = true;
        private bool _threadListenMsg_Running = true;

        private Msgs.MsgHandler _onMsg;
        private Msgs.MsgHandler _onMsgSending;

        public event Msgs.MsgHandler OnMsg { add { _onMsg += value; } remove { _onMsg -= value; } }
        public event Msgs.MsgHandler OnMsgSending  { add { _onMsgSending += value; } remove { _onMsgSending -= value; } }

        private static Network _networkObj = null;
        /// <summary>
        /// The first call creates the instance, which starts both listener threads immediately.
        /// </summary>
        public static Network GetSingleton()
        {
            if (_networkObj == null)
            {
                _networkObj = new Network();
            }
            return _networkObj;
        }

        private Network()
        {
            if (_threadListenPort == null)
            {
                _threadListenPort = new Thread(ListenPortThreadFunc);
                _threadListenPort.Start();
            }

            if (_threadListenMsg == null)
            {
                _threadListenMsg = new Thread(ListenMsgThreadFunc);
                _threadListenMsg.Start();
            }
        }
        public void Close()
        {
            _threadListenPort.Abort();
            _threadListenMsg.Abort();
            _threadListenMsg_Running = false;
            _threadListenPort_Running = false;
            foreach (KeyValuePair<int, TcpListener> tcpListener in _tcpListeners)
                if (tcpListener.Value != null)
                    tcpListener.Value.Stop();
            foreach (KeyValuePair<TcpClient, string> tcpClient in _tcpClients)
                if (tcpClient.Key != null)
                    tcpClient.Key.Close();
            _tcpListeners.Clear();
            _tcpClients.Clear();
        }

        private void ListenPortThreadFunc()
        {
            while (_threadListenPort_Running)
            {
                Thread.Sleep(1);
                lock (_tcpListeners)
                {
                    foreach (KeyValuePair<int, TcpListener> tcpListener in _tcpListeners)
                    {
                        // Pending is checked first so that AcceptTcpClient never blocks while the
                        // listener lock is held.
                        if (tcpListener.Value.Pending())
                        {
                            TcpClient newClient = tcpListener.Value.AcceptTcpClient();
                            lock (_tcpClients)
                            {
                                _tcpClients.Add(newClient, null);
                            }
                        }
                    }
                }
            }
        }
        private void ListenMsgThreadFunc()
        {
            while (_threadListenMsg_Running)
            {
                Thread.Sleep(1);
                lock (_tcpClients)
                {
                    // Enumerates a copy because the body assigns into _tcpClients.
                    foreach (KeyValuePair<TcpClient, string> tcpClient in new List<KeyValuePair<TcpClient, string>>(_tcpClients))
                    {
                        if (tcpClient.Key != null && tcpClient.Key.Available > 0)
                        {
                            if (tcpClient.Value == null)
                            {
                                _tcpClients[tcpClient.Key] = tcpClient.Key.Client.RemoteEndPoint.ToString();
                                // The first time an accepted client has data, only its endpoint is
                                // recorded. The break ends this pass, and the data is read on the
                                // next loop.
                                break;
                            }
                            NetworkStream ns = tcpClient.Key.GetStream();
                            BinaryReader br = new BinaryReader(ns);
                            // Expects a 4-byte little-endian length followed by that many payload
                            // bytes, and blocks until all of them arrive.
                            Byte[] bytes = br.ReadBytes(br.ReadInt32());
                            NetworkPackage np = new NetworkPackage(bytes);
                            Msg msg = MsgFactory.CreateMsg(np);
                            msg.IPPortFrom = tcpClient.Key.Client.RemoteEndPoint as IPEndPoint;
                            if (_onMsg != null)
                            {
                                // Handlers run one after another on this thread while _tcpClients
                                // is locked. Because C# locks are reentrant, a handler can still
                                // call Send or Connect from here.
                                foreach (Delegate del in _onMsg.GetInvocationList())
                                    ((MsgHandler)del).Invoke(this, msg);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when starting a new listener fails. Asking to listen on a port
        /// already listened on, or to stop one that isn't, returns true and changes nothing.
        /// </summary>
        public bool ListenPort(int port, bool listen)
        {
            if (listen)
            {
                if (!_tcpListeners.ContainsKey(port))
                {
                    try
                    {
                        TcpListener newTcpListener = new TcpListener(port);
                        newTcpListener.Start();
                        lock (_tcpListeners)
                        {
                            _tcpListeners.Add(port, newTcpListener);
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            else
            {
                lock (_tcpListeners)
                {
                    if (_tcpListeners.ContainsKey(port))
                    {
                        _tcpListeners[port].Stop();
                        _tcpListeners.Remove(port);
                    }
                }
                return true;
            }
            return true;
        }

        public bool Connect(IPEndPoint ipport)
        {
            string ipPortStr = ipport.ToString();
            lock (_tcpClients)
            {
                // Drops clients that are no longer connected before checking for an existing
                // connection to ipport.
                foreach (KeyValuePair<TcpClient, string> tcpClient in new List<KeyValuePair<TcpClient, string>>(_tcpClients))
                {
                    if (!tcpClient.Key.Connected)
                    {
                        _tcpClients.Remove(tcpClient.Key);
                    }
                }
                // Matching is done on the endpoint string, so an accepted inbound connection whose
                // remote endpoint has been recorded is reused for sends to that same endpoint.
                if (!_tcpClients.ContainsValue(ipPortStr))
                {
                    try
                    {
                        TcpClient newClient = new TcpClient();
                        newClient.Connect(ipport);
                        _tcpClients.Add(newClient, ipPortStr);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the message's own destination, IPPortTo.
        /// </summary>
        public bool Send(Msgs.Msg msg)
        {
            return Send(msg.IPPortTo, msg);
        }
        public bool Send(IPEndPoint ipport, Msgs.Msg msg)
        {
            if (this.Connect(ipport))
            {
                TcpClient tcpClient = null;
                string ipportStr = ipport.ToString();
                lock (_tcpClients)
                {
                    // Finds the client registered under this endpoint string. If more than one
                    // matches, the last one found is used.
                    foreach (KeyValuePair<TcpClient, string> tc in _tcpClients)
                    {
                        if (tc.Value == ipportStr)
                        {
                            tcpClient = tc.Key;
                        }
                    }
                }
                if (tcpClient != null)
                {
                    NetworkPackage np = new NetworkPackage();
                    np.Write(msg.ToNetworkPackage());
                    NetworkStream ns = tcpClient.GetStream();
                    try
                    {
                        // The write happens outside the lock. Only an IOException is turned into
                        // false.
                        ns.Write(np.Data, 0, np.Data.Length);
                        ns.Flush();
                    }
                    catch (IOException)
                    {
                        return false;
                    }
                    // OnMsgSending fires only after a successful write.
                    if (_onMsgSending != null)
                        _onMsgSending(this, msg);
                    return true;
                }
            }
            return false;
        }
    }
}
