/*
 * A console client of the school server: connects through Net/Network.cs to the server at
 * Ipports.Server (127.0.0.1:9000), sends a few messages and prints each answer.
 * Usage: Example.exe [account [password]]
 */
using System;
using System.Threading;
using MelleLin.Data;
using MelleLin.Msgs;
using MelleLin.Net;

namespace MelleLin.Example
{
    static class Program
    {
        static readonly AutoResetEvent s_received = new AutoResetEvent(false);
        static Msg s_answer;

        static int Main(string[] args)
        {
            string account = args.Length > 0 ? args[0] : "10000";
            string password = args.Length > 1 ? args[1] : "";

            Network net = Network.GetSingleton();
            net.OnMsg += (n, msg) => { Console.WriteLine("received: " + msg); s_answer = msg; s_received.Set(); };
            try
            {
                if (!net.Connect(Ipports.Server))
                {
                    Console.WriteLine("cannot connect to the server at " + Ipports.Server);
                    return 1;
                }
                Console.WriteLine("connected to " + Ipports.Server);

                Ask(net, new Msgs_GetCatalog());
                MLoginResult login = Ask(net, new MLogin(account, password, OnlineStatus.Login)) as MLoginResult;
                if (login != null)
                    Console.WriteLine(login.Success ? "logged in as " + login.AccountInfo.NickName : "login refused: " + login.Error);
                return 0;
            }
            finally
            {
                net.Close();
            }
        }

        /// <summary>
        /// Sends the message and waits up to five seconds for the next one to arrive.
        /// </summary>
        static Msg Ask(Network net, Msg msg)
        {
            Console.WriteLine("sending:  " + msg);
            s_answer = null;
            net.Send(msg);
            if (!s_received.WaitOne(5000))
                Console.WriteLine("no answer");
            return s_answer;
        }
    }
}
