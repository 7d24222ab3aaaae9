/*
 * A console client of the school server: connects through Net/Network.cs to the server at
 * Ipports.Server (127.0.0.1:9000), registers an account, logs in, reads its own info and logs
 * out, printing each answer. When the e-mail is already registered it logs in with the e-mail.
 * Usage: Example.exe [email [password]]
 */
using System;
using System.Threading;
using MelleLin.Data;
using MelleLin.Misc;
using MelleLin.Msgs;
using MelleLin.Net;

namespace MelleLin.Example
{
    static class Program
    {
        /// <summary>
        /// These three fields connect the network callback to Ask. Ask clears the answer, sets the
        /// expected type and waits; the callback stores a message of that type and signals.
        /// </summary>
        static readonly AutoResetEvent s_received = new AutoResetEvent(false);
        static Msg s_answer;
        static Type s_expected;

        static int Main(string[] args)
        {
            string email = args.Length > 0 ? args[0] : "pupil@school.example";
            // The password is hashed once here, and that hash is what both the registration and
            // the login messages carry.
            string password = ConvertEx.ToHashString(args.Length > 1 ? args[1] : "secret");

            Network net = Network.GetSingleton();
            net.OnMsg += (n, msg) =>
            {
                Console.WriteLine("received: " + msg + (msg.Success ? "" : " error: " + msg.Error));
                // Messages of any other type are printed but do not wake Ask.
                if (msg.GetType() == s_expected) { s_answer = msg; s_received.Set(); }
            };
            try
            {
                if (!net.Connect(Ipports.Server))
                {
                    Console.WriteLine("cannot connect to the server at " + Ipports.Server);
                    return 1;
                }
                Console.WriteLine("connected to " + Ipports.Server);

                User reg = new User();
                reg.NickName = "Pupil";
                reg.Name = "Pat Pupil";
                reg.Email = email;
                reg.Password = password;
                // A null result means no answer of the expected type arrived within the wait,
                // which ends the run with exit code 1.
                MRegisterResult registration = Ask<MRegisterResult>(net, new MRegister(reg));
                if (registration == null) return 1;
                Console.WriteLine(registration.Success ? "registered as account " + registration.NewAccount : "register refused: " + registration.Error);

                // After a successful registration the login uses the new account number; otherwise
                // it falls back to the e-mail, which covers an address that is already registered.
                MLoginResult login = Ask<MLoginResult>(net, new MLogin(registration.Success ? registration.NewAccount.ToString() : email, password, OnlineStatus.Login));
                if (login == null) return 1;
                Console.WriteLine(login.Success ? "logged in as " + login.AccountInfo : "login refused: " + login.Error);
                if (!login.Success) return 1;

                MGetAccountInfoResult info = Ask<MGetAccountInfoResult>(net, new MGetAccountInfo(login.AccountInfo.Account));
                if (info != null)
                    Console.WriteLine("my info: " + info.Info + ", online: " + info.Info.OnlineStatus + " at " + info.Info.IPEndPoint);

                MLogoutResult logout = Ask<MLogoutResult>(net, new MLogout(login.AccountInfo.Account, false));
                if (logout != null)
                    Console.WriteLine(logout.Success ? "logged out" : "logout refused: " + logout.Error);
                return 0;
            }
            finally
            {
                // Closes the connection on every way out, including early returns and exceptions.
                net.Close();
            }
        }

        /// <summary>
        /// Sends the message and waits up to five seconds for an answer of type T.
        /// </summary>
        static T Ask<T>(Network net, Msg msg) where T : Msg
        {
            Console.WriteLine("sending:  " + msg);
            // The answer slot and the expected type are set before sending, so a reply that
            // arrives at once is still caught.
            s_answer = null;
            s_expected = typeof(T);
            net.Send(msg);
            if (!s_received.WaitOne(5000))
                Console.WriteLine("no answer");
            // Gives null on timeout; otherwise the stored answer as T.
            return s_answer as T;
        }
    }
}
