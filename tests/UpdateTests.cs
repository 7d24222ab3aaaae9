/*
 * Exercises update and server paths end to end. UpdateTests talks to the running server through
 * ServerFixture.Ask: it writes an AutoUpdate folder and a version file beside the tests, then
 * checks which files the update notice lists. It also queries the XML store and uses reflection,
 * on the window's own thread, to reach the server window's private message list and save handler.
 * UpdaterTests copies the built updater into a temp folder and serves update files from a local
 * Python HTTP server reached through http_proxy. It runs the updater under mono and judges it by
 * file contents, timestamps and whether the client script left its marker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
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

		/// <summary>
		/// Looked up again on each use; First throws if the server window is no longer open.
		/// </summary>
		static Form Window { get { return Application.OpenForms.Cast<Form>().First(f => f.GetType().FullName == "MelleLin.Server.MainForm"); } }

		[Fact]
		public void UpdateCheckListsTheFolderOnlyForAnOlderClient()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// The folder and AutoUpdate.ini are written into the test base directory, which is
			// where the server, running in this process, is expected to read them.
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
			// EnsureInfoExist makes sure the path XMLDB/Notices/Holiday exists, so XMLDB/Notices
			// has the single child Holiday.
			TXml.EnsureInfoExist(new[] { "XMLDB", "Notices", "Holiday" });
			Assert.Equal(new List<string> { "Holiday" }, _server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB/Notices")).Childs);
			// An unknown path still gets a reply; only its Childs list is empty.
			Assert.Empty(_server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB/Missing")).Childs);
		}

		[Fact]
		public void WindowListsMessageAndReplyAndSavesTheLog()
		{
			ListView list = (ListView)Window.GetType().GetField("_lvMsgs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
			// _lvMsgs is private and belongs to the window's thread, so it is fetched by
			// reflection and cleared through Invoke; the rows read afterwards then come from this
			// request.
			Window.Invoke(new Action(list.Items.Clear));
			Assert.NotNull(_server.Ask<MGetInfoFromXmlDBResult>(new MGetInfoFromXmlDB("XMLDB")));
			// The server adds rows asynchronously; the pause gives the reply's row time to appear.
			System.Threading.Thread.Sleep(300);
			// Each row becomes column 1 and column 2 joined by '|', so an empty column shows as
			// nothing on its side of the bar.
			string[] rows = (string[])Window.Invoke(new Func<string[]>(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray()));
			// An incoming message fills column 1 and leaves column 2 empty; its reply fills only
			// column 2.
			Assert.Contains(rows, r => r.Contains(" Common_GetInfoFromXmlDB From:") && r.Contains("bytes)") && r.EndsWith("|"));
			Assert.Contains(rows, r => r.StartsWith("|") && r.Contains(" Common_GetInfoFromXmlDBResult From:"));

			Logger.Write("marker for save");
			// Going back one second allows for file timestamps coarser than DateTime.Now, so the
			// saved log still counts as new.
			DateTime before = DateTime.Now.AddSeconds(-1);
			MethodInfo save = Window.GetType().GetMethod("_bnSaveLog_Click", BindingFlags.Instance | BindingFlags.NonPublic);
			Window.Invoke(new Action(() => save.Invoke(Window, new object[] { null, EventArgs.Empty })));
			// Single fails both when the save wrote no file and when more than one file in the log
			// folder changed during that time.
			string saved = Directory.GetFiles(Logger.LogFileFolder).Where(f => File.GetLastWriteTime(f) >= before).Single();
			Assert.Contains("marker for save", File.ReadAllText(saved));
		}
	}
	/// <summary>The updater started the README's way, its files served by a local web server reached as a proxy.</summary>
	public class UpdaterTests
	{
		static Process Start(string file, string args, string dir, string proxy)
		{
			// EnvironmentVariables only apply when UseShellExecute is false. http_proxy sends the
			// updater's requests to the local server, and MONO_IOMAP=all lets mono match file
			// paths without regard to case or slash direction.
			ProcessStartInfo info = new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false };
			info.EnvironmentVariables["http_proxy"] = proxy;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(info);
		}

		[Fact]
		public void UpdaterFetchesMissingAndOlderFilesOnlyAndRestartsTheClient()
		{
			string root, app, web = NewUpdater(out root, out app);
			Directory.CreateDirectory(Path.Combine(web, "sub"));
			File.WriteAllText(Path.Combine(web, "a.txt"), "new a");
			File.WriteAllText(Path.Combine(web, "sub", "b.txt"), "new b");
			File.WriteAllText(Path.Combine(web, "c.txt"), "served c");
			File.WriteAllText(Path.Combine(app, "a.txt"), "old a");
			// a.txt is older than the listed time, so it must be replaced; c.txt is newer, so it
			// must be kept even though the server offers a different copy.
			File.SetLastWriteTime(Path.Combine(app, "a.txt"), new DateTime(2020, 1, 1));
			File.WriteAllText(Path.Combine(app, "c.txt"), "current c");
			File.SetLastWriteTime(Path.Combine(app, "c.txt"), new DateTime(2026, 1, 1));
			// AutoUpdate.ini holds two version lines, then the program to start afterwards, then a
			// URL line and a time line for each file.
			File.WriteAllLines(Path.Combine(app, "AutoUpdate.ini"), new[] { "1.0", "2.0", Path.Combine(app, "client.sh"), Url + "a.txt", Time, Url + "sub/b.txt", Time, Url + "c.txt", Time });

			Assert.True(RunUpdater(root, app, null));
			Assert.Equal("new a", File.ReadAllText(Path.Combine(app, "a.txt")));
			// b.txt did not exist locally, so it is fetched into a new sub folder and stamped with
			// the listed time rather than the time of the download.
			Assert.Equal(DateTime.Parse(Time), File.GetLastWriteTime(Path.Combine(app, "sub", "b.txt")));
			Assert.Equal("new b", File.ReadAllText(Path.Combine(app, "sub", "b.txt")));
			Assert.Equal("current c", File.ReadAllText(Path.Combine(app, "c.txt")));
			Assert.True(File.Exists(Path.Combine(app, "started")));
			Directory.Delete(root, true);
		}

		[Fact]
		public void UpdaterReplacesNothingAndStaysOpenWhenAFileIsMissingOnTheServer()
		{
			string root, app, web = NewUpdater(out root, out app);
			File.WriteAllText(Path.Combine(web, "a.txt"), "new a");
			foreach (string name in new[] { "a.txt", "z.txt" })
			{
				File.WriteAllText(Path.Combine(app, name), "old " + name);
				File.SetLastWriteTime(Path.Combine(app, name), new DateTime(2020, 1, 1));
			}
			File.WriteAllLines(Path.Combine(app, "AutoUpdate.ini"), new[] { "1.0", "2.0", Path.Combine(app, "client.sh"), Url + "a.txt", Time, Url + "z.txt", Time });

			// z.txt is not in the web folder, so its download fails. The test waits for a.txt.temp
			// to show that a.txt was fetched into a temp file first, then expects the updater
			// still running 5 s later.
			Assert.False(RunUpdater(root, app, Path.Combine(app, "a.txt.temp")));
			// Neither file is replaced, although a.txt was available, and the client script never
			// runs.
			Assert.Equal("old a.txt", File.ReadAllText(Path.Combine(app, "a.txt")));
			Assert.Equal("old z.txt", File.ReadAllText(Path.Combine(app, "z.txt")));
			Assert.False(File.Exists(Path.Combine(app, "started")));
			Directory.Delete(root, true);
		}

		const string Url = "http://updates.example/EduClient/AutoUpdate/", Time = "2025-06-01 10:00:00";

		/// <summary>A copy of the built updater in a new folder, with a client script that marks its start;
		/// returns the web server's folder for the update files.</summary>
		static string NewUpdater(out string root, out string app)
		{
			root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
			app = Path.Combine(root, "app");
			// Through the proxy, the request path is the absolute URL, and Python's http.server
			// turns it into the folders http:, the host and the path under root/web; the web
			// folder is nested to match.
			string web = Path.Combine(root, "web", "http:", "updates.example", "EduClient", "AutoUpdate");
			Directory.CreateDirectory(web);
			// The app path does not exist yet, so cp -r makes app itself the copy of the Debug
			// folder.
			Start("cp", "-r \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../002_MelleLin/bin/ClientAutoUpdate/Debug") + "\" \"" + app + "\"", "/", "").WaitForExit();
			// The client script only touches the started file, so that file shows the updater
			// launched the program named in AutoUpdate.ini.
			File.WriteAllText(Path.Combine(app, "client.sh"), "#!/bin/sh\ntouch \"" + app + "/started\"\n");
			Start("chmod", "+x client.sh", app, "").WaitForExit();
			return web;
		}

		/// <summary>Runs the updater against the web folder; whether it closed by itself (within a minute, or
		/// within 5 s of the file <paramref name="seen"/> showing up).</summary>
		static bool RunUpdater(string root, string app, string seen)
		{
			// FreePort picks a port that was free a moment earlier; WaitForListener then waits,
			// for up to five seconds, until the web server accepts connections.
			int port = Loopback.FreePort();
			using (Process server = Start("/usr/bin/python3", "-m http.server " + port + " --bind 127.0.0.1", Path.Combine(root, "web"), ""))
			{
				Loopback.WaitForListener(port);
				Process updater = Start("mono", "ClientAutoUpdate.exe", app, "http://127.0.0.1:" + port);
				// When seen is given, this polls up to 60 s for that file, then allows the updater
				// 5 s to exit by itself; with no file to wait for, it allows 60 s.
				for (int i = 0; seen != null && i < 600 && !File.Exists(seen); i++)
					System.Threading.Thread.Sleep(100);
				bool closed = updater.WaitForExit(seen == null ? 60000 : 5000);
				// An updater still running is killed, and the web server is always killed; the
				// return value tells whether the updater had exited before that.
				if (!closed) updater.Kill();
				server.Kill();
				return closed;
			}
		}
	}
}
