using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelleLin.DBService;
using MelleLin.Misc;
using MelleLin.Msgs;
using Xunit;

namespace Tests
{
	/// <summary>Update check, XML query and the server window's log, against the running server.</summary>
	[Collection("Server")]
	public class UpdateTests
	{
		readonly ServerFixture _server;
		public UpdateTests(ServerFixture server) { _server = server; }

		static Form Window { get { return Application.OpenForms.Cast<Form>().First(f => f.GetType().FullName == "MelleLin.Server.MainForm"); } }

		[Fact]
		public void UpdateCheckListsTheFolderOnlyForAnOlderClient()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			Directory.CreateDirectory(Path.Combine(dir, "AutoUpdate", "sub"));
			string file = Path.Combine(dir, "AutoUpdate", "sub", "Client.exe");
			File.WriteAllText(file, "new");
			File.WriteAllLines(Path.Combine(dir, "AutoUpdate.ini"), new[] { "2.1.0.0" });

			MAutoUpdate_NewVersionNotification older = _server.Ask<MAutoUpdate_NewVersionNotification>(new MAutoUpdate_GetNewVersionInfo("2.0.9.9", MelleLin.Data.Ipports.Server));
			Assert.Equal("2.1.0.0", older.NewVersionNum);
			Assert.Equal(File.GetLastWriteTime(file), older.UpdateFileList["http://updates.example/EduClient/AutoUpdate/sub/Client.exe"]);
			Assert.Single(older.UpdateFileList);
			MAutoUpdate_NewVersionNotification current = _server.Ask<MAutoUpdate_NewVersionNotification>(new MAutoUpdate_GetNewVersionInfo("2.1.0.0", MelleLin.Data.Ipports.Server));
			Assert.Empty(current.UpdateFileList);
		}

		[Fact]
		public void XmlQueryReturnsChildrenOrNothing()
		{
			TXml.EnsureInfoExist(new[] { "XMLDB", "Notices", "Holiday" });
			Assert.Equal(new List<string> { "Holiday" }, _server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB/Notices")).Childs);
			Assert.Empty(_server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB/Missing")).Childs);
		}

		[Fact]
		public void WindowListsMessageAndReplyAndSavesTheLog()
		{
			ListView list = (ListView)Window.GetType().GetField("_lvMsgs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
			Window.Invoke(new Action(list.Items.Clear));
			Assert.NotNull(_server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB")));
			System.Threading.Thread.Sleep(300);
			string[] rows = (string[])Window.Invoke(new Func<string[]>(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray()));
			Assert.Contains(rows, r => r.Contains(" Common_GetInfoFromXmlDB From:") && r.Contains("bytes)") && r.EndsWith("|"));
			Assert.Contains(rows, r => r.StartsWith("|") && r.Contains(" Common_GetInfoFromXmlDBResult From:"));

			Logger.Write("marker for save");
			DateTime before = DateTime.Now.AddSeconds(-1);
			MethodInfo save = Window.GetType().GetMethod("_bnSaveLog_Click", BindingFlags.Instance | BindingFlags.NonPublic);
			Window.Invoke(new Action(() => save.Invoke(Window, new object[] { null, EventArgs.Empty })));
			string saved = Directory.GetFiles(Logger.LogFileFolder).Where(f => File.GetLastWriteTime(f) >= before).Single();
			Assert.Contains("marker for save", File.ReadAllText(saved));
		}
	}
}
