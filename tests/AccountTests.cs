/*
 * Drives the running server end to end through the account messages and checks both the replies
 * and what the database holds afterwards. ServerFixture, shared by the Server collection, supplies
 * the test process's own connection, whose Ask<T> sends a message and returns a reply of type T.
 * RawClient opens a second connection so that a test can play a friend, or a sender the server
 * knows only by its endpoint. AddUser writes accounts straight through TUser and marks them logged
 * out. TellMyAccount binds an account to a raw connection and polls until the binding shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MelleLin.Data;
using MelleLin.DBService;
using MelleLin.Misc;
using MelleLin.Msgs;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A second client of the server on its own connection (the test process has one Network):
	/// writes and reads messages framed as Network does, an int length and the message's bytes.
	/// </summary>
	sealed class RawClient : IDisposable
	{
		readonly TcpClient _c = new TcpClient();
		/// <summary>
		/// Connects to the server on loopback port 9000. The 5 s receive timeout turns a missing
		/// reply into an exception instead of a hang.
		/// </summary>
		public RawClient() { _c.Connect("127.0.0.1", 9000); _c.ReceiveTimeout = 5000; }

		public void Send(params Msg[] msgs)
		{
			// All messages go into one package and out in one write, which lets a test put several
			// messages in a single TCP write.
			NetworkPackage np = new NetworkPackage();
			foreach (Msg m in msgs)
				np.Write(m.ToNetworkPackage());
			_c.GetStream().Write(np.Data, 0, np.Data.Length);
		}

		public T Read<T>() where T : Msg
		{
			BinaryReader br = new BinaryReader(_c.GetStream());
			while (true)
			{
				// Each frame is an int length followed by that many bytes. Messages of other types
				// are read and dropped until one of type T arrives, so waiting for a type that is
				// never sent ends in the receive timeout's exception.
				Msg m = MsgFactory.CreateMsg(new NetworkPackage(br.ReadBytes(br.ReadInt32())));
				if (m is T) return (T)m;
			}
		}

		public void Dispose() { _c.Close(); }
	}

	[Collection("Server")]
	public class AccountTests
	{
		readonly ServerFixture _server;
		public AccountTests(ServerFixture server) { _server = server; }

		/// <summary>
		/// Stores the password already hashed, because the login test sends hashes too. QQ is "qq"
		/// plus the email, which the QQ login relies on. The endpoint on loopback port 1 is set and
		/// then cleared by SetLogout, so the account starts offline.
		/// </summary>
		static long AddUser(string email, string password)
		{
			User u = new User();
			u.NickName = "Nick " + email;
			u.Email = email;
			u.QQ = "qq" + email;
			u.Password = ConvertEx.ToHashString(password);
			u.IPEndPoint = new IPEndPoint(IPAddress.Loopback, 1);
			long id = TUser.AddAccount(u);
			TUser.SetLogout(id);
			return id;
		}

		/// <summary>Ties account to the raw client's endpoint (TellMyAccount has no reply).</summary>
		static void TellMyAccount(RawClient c, long account)
		{
			c.Send(new MTellMyAccount(account, Ipports.Server));
			// Polls up to 50 times, 100 ms apart (about 5 s), because the server sends no reply to
			// this message that the test could wait on.
			for (int i = 0; i < 50 && TUser.GetIPEndPoint(account) == null; i++)
				Thread.Sleep(100);
			Assert.Equal(OnlineStatus.Login, TUser.GetUserOnlineStatus(account));
		}

		[Fact]
		public void RegisterAddsTheAccountAndRefusesATakenEmail()
		{
			User u = new User();
			u.NickName = "Reg";
			u.Email = "reg@school.example";
			u.Password = "h";
			MRegisterResult r = _server.Ask<MRegisterResult>(new MRegister(u));
			Assert.True(r.Success, r.Error);
			User stored = TUser.GetUserInfo(r.NewAccount);
			Assert.Equal("Reg", stored.NickName);
			// no endpoint until it logs in
			Assert.Null(stored.IPEndPoint);

			MRegisterResult again = _server.Ask<MRegisterResult>(new MRegister(u));
			Assert.False(again.Success);
			// The second request reuses the same Email, so it is refused and carries account 0.
			Assert.Equal(0, again.NewAccount);
		}

		[Fact]
		public void LoginDeliversLeaveWordsTellsFriendsAndLogoutUndoesIt()
		{
			long me = AddUser("me@school.example", "pw");
			long friend = AddUser("friend@school.example", "pw");
			TCoupleRelation.Add(me, friend, CoupleRelationType.Friend);
			TLeaveWord.Add(friend, me, "while you were away");

			using (RawClient f = new RawClient())
			{
				TellMyAccount(f, friend);

				// A wrong password must leave the account offline and answer with an empty User.
				MLoginResult bad = _server.Ask<MLoginResult>(new MLogin(me.ToString(), ConvertEx.ToHashString("wrong"), OnlineStatus.Login));
				Assert.False(bad.Success);
				Assert.Equal(0, bad.AccountInfo.Account);
				Assert.Equal(OnlineStatus.Logout, TUser.GetUserOnlineStatus(me));

				List<Msg> all = new List<Msg>();
				// The login result arrives before the chat, so all collects the messages Ask reads
				// on the way, and the result is picked from it.
				MChat chat = _server.Ask<MChat>(new MLogin("me@school.example", ConvertEx.ToHashString("pw"), OnlineStatus.Login), all);
				MLoginResult ok = (MLoginResult)all.Find(m => m is MLoginResult);
				Assert.True(ok.Success, ok.Error);
				Assert.Equal(me, ok.AccountInfo.Account);
				Assert.Equal(OnlineStatus.Login, TUser.GetUserOnlineStatus(me));
				Assert.Equal("while you were away", chat.Data.Text);
				Assert.Equal(friend, chat.AccountFrom);
				Assert.Empty(TLeaveWord.GetLeaveWordsForSpecialAccount(me));

				// The friend's raw connection receives the status push from TellFriends because
				// friend is bound to it and related to me as a friend.
				MGetFriendsInfoResult told = f.Read<MGetFriendsInfoResult>();
				Assert.Equal(me, told.FriendsOnlineInfo[0].UserID);
				Assert.Equal(OnlineStatus.Login, told.FriendsOnlineInfo[0].OnlineStatus);

				Assert.NotNull(_server.Ask<MLogoutResult>(new MLogout(me, false)));
				Assert.Equal(OnlineStatus.Logout, TUser.GetUserOnlineStatus(me));
				Assert.Null(TUser.GetIPEndPoint(me));
				// Logout pushes a second status, now Logout, to the same connection.
				told = f.Read<MGetFriendsInfoResult>();
				Assert.Equal(OnlineStatus.Logout, told.FriendsOnlineInfo[0].OnlineStatus);

				// by QQ number as well
				Assert.True(_server.Ask<MLoginResult>(new MLogin("qqme@school.example", ConvertEx.ToHashString("pw"), OnlineStatus.Login)).Success);
				_server.Ask<MLogoutResult>(new MLogout(me, false));
			}
		}

		[Fact]
		public void GetAndModifyAccountInfoAnswerFromTheDatabase()
		{
			long id = AddUser("info@school.example", "pw");
			MGetAccountInfoResult r = _server.Ask<MGetAccountInfoResult>(new MGetAccountInfo(id));
			Assert.Equal("Nick info@school.example", r.Info.NickName);
			// an unknown account still reads back as an (empty) User
			Assert.Equal(0, _server.Ask<MGetAccountInfoResult>(new MGetAccountInfo(id + 1000)).Info.Account);

			r.Info.NickName = "Renamed";
			// The reply carries the account as re-read after the change, so Renamed must show both
			// there and in the database.
			MModifyAccountInfoResult m = _server.Ask<MModifyAccountInfoResult>(new MModifyAccountInfo(r.Info));
			Assert.True(m.Success, m.Error);
			Assert.Equal("Renamed", m.Account.NickName);
			Assert.Equal("Renamed", TUser.GetUserInfo(id).NickName);
		}

		[Fact]
		public void GetFriendsInfoFindsTheSenderByItsEndpointAndSendsOnlyUnknownDetails()
		{
			long me = AddUser("f0@school.example", "pw");
			long known = AddUser("f1@school.example", "pw");
			long unknown = AddUser("f2@school.example", "pw");
			TCoupleRelation.Add(me, new List<long> { known, unknown }, CoupleRelationType.Friend);
			using (RawClient c = new RawClient())
			{
				TellMyAccount(c, me);
				// Marks known as already known, so details should come back for unknown only,
				// while online info covers both. The server finds me from c's endpoint, which was
				// bound just before.
				c.Send(new MGetFriendsInfo(new List<long> { known }));
				MGetFriendsInfoResult r = c.Read<MGetFriendsInfoResult>();
				Assert.Equal(new List<long> { known, unknown }, r.FriendsOnlineInfo.UsersIDs);
				Assert.Equal(new List<long> { unknown }, r.FriendsDetailInfo.UsersIDs);
				TUser.SetLogout(me);
			}
		}

		[Fact]
		public void TransportAnswersTheFirstMessageOfAConnectionAndEachOfSeveralInOneWrite()
		{
			long id = AddUser("net@school.example", "pw");
			using (RawClient c = new RawClient())
			{
				// Two requests in one write on a fresh connection, with no login first, must each
				// get their own reply.
				c.Send(new MGetAccountInfo(id), new MGetAccountInfo(id));
				Assert.Equal(id, c.Read<MGetAccountInfoResult>().Info.Account);
				Assert.Equal(id, c.Read<MGetAccountInfoResult>().Info.Account);
			}
		}

		[Fact]
		public void SendReportsDeliveryAndTheServerOutlivesALoggedInClientThatVanished()
		{
			long from = AddUser("talker@school.example", "pw");
			long gone = AddUser("gone@school.example", "pw");
			// The connection closes when the using ends, which leaves gone bound to an endpoint
			// that nobody reads.
			using (RawClient c = new RawClient())
				TellMyAccount(c, gone);
			// chats to the closed connection, from a client of its own: the server's first write
			// passes, the next ones fail
			using (Client talker = new Client())
			{
				// Three chats 300 ms apart let the server try each forward to the closed
				// connection before the next one. The final Ask shows that the server still
				// answers after those failures.
				for (int i = 0; i < 3; i++)
				{
					ChatData d = new ChatData();
					d.Text = "are you there " + i;
					Assert.True(talker.Net.Send(new MChat(from, gone, d, Ipports.Server)));
					Thread.Sleep(300);
				}
				Assert.Equal(from, talker.Ask<MGetAccountInfoResult>(new MGetAccountInfo(from)).Info.Account);
			}
			TUser.SetLogout(gone);
		}

		[Fact]
		public void FetchPasswordMailsANewPasswordAndRefusesAWrongEmail()
		{
			long id = AddUser("lost@school.example", "pw");
			string old = TUser.GetUserInfo(id).Password;

			// A wrong Email is refused before any mail is tried, so the stored password stays as
			// it was.
			MFetchPasswordResult wrong = _server.Ask<MFetchPasswordResult>(new MFetchPassword(id, "other@school.example"));
			Assert.False(wrong.Success);
			Assert.Equal(old, TUser.GetUserInfo(id).Password);

			// no mail server yet: refused, and the next fetch may still mail
			MFetchPasswordResult unreachable = _server.Ask<MFetchPasswordResult>(new MFetchPassword(id, "lost@school.example"));
			Assert.False(unreachable.Success);
			Assert.Equal(old, TUser.GetUserInfo(id).Password);

			// the SMTP server of tests/App.config's mail settings (Debian's python3-aiosmtpd)
			int port = 8026; // SmtpPort of tests/App.config, which the server read when it started
			// -u makes Python's output unbuffered, so what the SMTP server printed is there to
			// read after it is killed.
			ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			using (Process smtp = Process.Start(psi))
			{
				try
				{
					// Waits until the port takes connections, so the fetch does not reach the SMTP
					// server before it is up.
					Loopback.WaitForListener(port);
					MFetchPasswordResult r = _server.Ask<MFetchPasswordResult>(new MFetchPassword(id, "lost@school.example"));
					Assert.True(r.Success, r.Error);
					Assert.NotEqual(old, TUser.GetUserInfo(id).Password);
				}
				finally
				{
					// Killed in finally so that a failed assertion does not leave the process
					// running. Its output is read only afterwards, once the stream has ended.
					smtp.Kill();
				}
				string mail = smtp.StandardOutput.ReadToEnd();
				Assert.Contains("lost@school.example", mail);
				// the mailed password (a base64 body) is the one now stored, twelve digits long
				string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(
					Regex.Match(mail, @"\n\r?\n([A-Za-z0-9+/=\r\n]+)\n-+ END MESSAGE").Groups[1].Value, @"\s", "")));
				// body is the base64 block between the blank line after the headers and the END
				// MESSAGE line, with whitespace stripped and then decoded. The password is the run
				// of digits after the label in that text.
				string password = Regex.Match(body, @"新的密码是：(\d+)").Groups[1].Value;
				Assert.Equal(12, password.Length);
				// Stored passwords are hashes, so the mailed digits are hashed before they are
				// compared.
				Assert.Equal(ConvertEx.ToHashString(password), TUser.GetUserInfo(id).Password);
			}
		}
	}
}
