using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MelleLin.Data;
using MelleLin.DBService;
using MelleLin.Msgs;
using MelleLin.Net;
using MelleLin.Server;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs the real ServerObj.Run() once for all server tests (Network is one per process and
	/// ends with the server), on a fresh database made by the server from its schema; the
	/// connection string is tests/App.config's. Disposing closes the window, as a user does,
	/// which must end Run().
	/// </summary>
	public sealed class ServerFixture : IDisposable
	{
		static readonly string DBFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerTests.db");
		readonly Thread _server = new Thread(ServerObj.Run);
		Form _window;

		public ServerFixture()
		{
			File.Delete(DBFile);
			_server.SetApartmentState(ApartmentState.STA);
			_server.Start();
			for (int i = 0; i < 300 && _window == null; i++)
			{
				Thread.Sleep(100);
				foreach (Form f in Application.OpenForms)
					if (f.GetType().FullName == "MelleLin.Server.MainForm" && f.IsHandleCreated)
						_window = f;
			}
			if (_window == null)
				throw new Exception("the server's window did not open");
		}

		/// <summary>
		/// Sends request to the server (127.0.0.1:9000) through Network and returns the first
		/// message of type T that comes back within five seconds; every message received meanwhile
		/// is added to all when given.
		/// </summary>
		public T Ask<T>(Msg request, List<Msg> all = null) where T : Msg
		{
			T reply = null;
			MsgHandler h = (net, m) => { if (all != null) lock (all) all.Add(m); if (m is T && reply == null) reply = (T)m; };
			Network.GetSingleton().OnMsg += h;
			try
			{
				Network.GetSingleton().Send(request);
				for (int i = 0; i < 50 && reply == null; i++)
					Thread.Sleep(100);
			}
			finally
			{
				Network.GetSingleton().OnMsg -= h;
			}
			return reply;
		}

		public void Dispose()
		{
			_window.Invoke(new Action(_window.Close));
			if (!_server.Join(20000))
				throw new Exception("ServerObj.Run() did not return when its window closed");
			File.Delete(DBFile);
		}
	}

	[CollectionDefinition("Server")]
	public class ServerCollection : ICollectionFixture<ServerFixture> { }

	[Collection("Server")]
	public class ServerTests
	{
		readonly ServerFixture _server;
		public ServerTests(ServerFixture server) { _server = server; }

		[Fact]
		public void GetClassroomAnswersFromTheDatabaseSkippingUnknownIDs()
		{
			Classroom room = new Classroom();
			room.ClassroomName = "Room 1";
			room.StartDate = new DateTime(2026, 9, 1);
			long id = TClassroom.Create(room);

			MClassroom_GetClassroomResult r = _server.Ask<MClassroom_GetClassroomResult>(
				new MClassroom_GetClassroom(new List<long> { id, id + 100 }));

			Assert.NotNull(r);
			Assert.Single(r.Infos);
			Assert.Equal(id, r.Infos[0].ClassroomId);
			Assert.Equal("Room 1", r.Infos[0].ClassroomName);
			Assert.Equal(new DateTime(2026, 9, 1), r.Infos[0].StartDate);
		}

		[Fact]
		public void NullTextConditionsFindUpdateAndDeleteTheRowsWhoseColumnIsEmpty()
		{
			// select: a knowledge point without chapter is found again, not added twice
			KnowledgePointData kp = new KnowledgePointData { Grade = "7", Subject = "Physics", Chapter = null, KnowledgePoint = "Light" };
			long kpId = TKnowledgePoint.AddKnowledgePoint(kp);
			Assert.Equal(kpId, TKnowledgePoint.AddKnowledgePoint(kp));

			// update and delete: a text saved without content
			Assert.True(TSms.Add("no content", null) > 0);
			UpdateStringBuilder u = new UpdateStringBuilder();
			u.TableName = TSms.TableName;
			u.VALUE_ADD(TSms.c_SmsType, "still no content");
			u.WHERE_ADD(TSms.c_SmsContent, (string)null);
			Assert.Equal(1, u.Run());
			TSms.Remove(null);
			Assert.Empty(TSms.GetSms(new[] { "still no content" })["still no content"]);
		}
	}

	/// <summary>Ports on 127.0.0.1 for the local servers that the tests start.</summary>
	static class Loopback
	{
		public static int FreePort()
		{
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>Waits up to five seconds for a server started on the port to take connections.</summary>
		public static void WaitForListener(int port)
		{
			for (int i = 0; i < 50; i++)
			{
				try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); return; }
				catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
			}
		}
	}
}
