/*
 * Exercises the helper library. It covers Chinese and English money wording, an id-ordered buffer
 * queue, hex text, and a file upload and download over TCP between two application domains. It
 * also covers a form that slides to a screen edge, startup registration, cloning, compression, a
 * ring, point geometry, image shrinking, endpoint lookup, and walkers over controls and tree
 * nodes. All tests share one collection that runs without parallel peers. The transfer test polls
 * the file system until a file reaches its full length before comparing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MelleLin.Misc;
using Xunit;

namespace Tests
{
	// Forms, a remoting channel and the registry: run alone, not beside the server's window.
	[CollectionDefinition("Misc", DisableParallelization = true)]
	public class MiscCollection { }

	[Collection("Misc")]
	public class MiscTests
	{
		[Fact]
		public void ChineseMoneyNamesRoundAndNonRoundAmounts()
		{
			Assert.Equal("壹百元", MoneyFormat.ToChineseMoney(100));
			Assert.Equal("壹万元", MoneyFormat.ToChineseMoney(10000));
			Assert.Equal("贰千万元", MoneyFormat.ToChineseMoney(20000000));
			Assert.Equal("壹亿元", MoneyFormat.ToChineseMoney(100000000));
			// Zero digits between the hundred-million and thousand places collapse into a single
			// 零: 100005000 names 壹亿, then 零 once, then 伍千.
			Assert.Equal("壹亿零伍千元", MoneyFormat.ToChineseMoney(100005000));
			Assert.Equal("壹拾万零壹百元", MoneyFormat.ToChineseMoney(100100));
			Assert.Equal("壹千零伍元", MoneyFormat.ToChineseMoney(1005));
			Assert.Equal("壹千贰百叁拾肆元零伍角", MoneyFormat.ToChineseMoney(1234.5));
			// An amount under one yuan names only its fraction, here five fen, with no 元.
			Assert.Equal("伍分", MoneyFormat.ToChineseMoney(0.05));
		}

		[Fact]
		public void EnglishMoneySpellsGroupsAndCents()
		{
			Assert.Equal("One Million", MoneyFormat.ToEnglishMoney(1000000));
			Assert.Equal("One Million, One Thousand", MoneyFormat.ToEnglishMoney(1001000));
			// And joins a remainder under one hundred to the group before it, as in One Thousand
			// And Fifty, while whole groups are separated by a comma.
			Assert.Equal("One Thousand And Fifty", MoneyFormat.ToEnglishMoney(1050));
			Assert.Equal("One Hundred And Twenty-Three And Cents Fifty-Four", MoneyFormat.ToEnglishMoney(123.54));
			// Cents follow the whole part after And Cents, and 12.5 reads as fifty cents, not
			// five.
			Assert.Equal("Twelve And Cents Fifty", MoneyFormat.ToEnglishMoney(12.5));
			Assert.Equal("Zero", MoneyFormat.ToEnglishMoney(0));
			// 1e13 lies past the range the method names, and the test expects null for it rather
			// than text.
			Assert.Null(MoneyFormat.ToEnglishMoney(1e13));
		}

		[Fact]
		public void BufferQueueHandsOnItemsInIdOrder()
		{
			// The second order swaps each pair, so every item but the last arrives before the one
			// it follows; the queue must still hand them on as 0 to 6.
			foreach (int[] arrival in new[] { new[] { 0, 1, 2, 3, 4, 5, 6 }, new[] { 1, 0, 3, 2, 5, 4, 6 } })
			{
				BufferQueue<string> queue = new BufferQueue<string>();
				List<string> handedOn = new List<string>();
				// Ids start at long.MinValue, and subtracting it gives back the index 0 to 6 for
				// the assertion without overflow.
				queue.BufferOut += (id, item) => handedOn.Add((id - long.MinValue) + item);
				foreach (int i in arrival)
					queue.Add(long.MinValue + i, "#");
				Assert.Equal(new[] { "0#", "1#", "2#", "3#", "4#", "5#", "6#" }, handedOn);
			}
		}

		[Fact]
		public void ChineseTextThroughHexAndBack()
		{
			string hex = ConvertEx.GetHexFromChs("中文\tA");
			Assert.Equal("D6D0CEC40941", hex);
			// The hex holds two digits per byte and converts back to the same text, tab included.
			Assert.Equal("中文\tA", ConvertEx.GetChsFromHex(hex));
		}

		// The server side runs in its own application domain (its own remoting channels), and the
		// transfer goes over TCP on 127.0.0.1.
		static void StartTransferServer()
		{
			// Runs inside the new domain through DoCallBack, so CurrentDomain here is the server
			// domain, and the port is the value the test set on it with SetData.
			UploadDownloadFile_Server.Create((int)AppDomain.CurrentDomain.GetData("port"), "MiscTestsTransfer");
		}

		/// <summary>
		/// Polls every 100 ms for up to 300 rounds, about 30 seconds, and returns null if the file
		/// never reaches the given length, which fails the caller's Equal.
		/// </summary>
		static byte[] WaitForWholeFile(string path, int length)
		{
			for (int i = 0; i < 300; i++, Thread.Sleep(100))
			{
				try
				{
					// Read only a file of the whole length: a read at the moment the other side opens it would stop that side.
					if (new FileInfo(path).Length != length) continue;
					byte[] got = File.ReadAllBytes(path);
					// The length is checked again on the bytes read, since the file may change
					// between the size check and the read.
					if (got.Length == length) return got;
				}
				catch (IOException) { }
			}
			return null;
		}

		[Fact]
		public void FileUploadedAndDownloadedWholeOverTcp()
		{
			// A free port is chosen here and passed to the server domain before the callback
			// starts the server on it.
			int port = Loopback.FreePort();
			AppDomain serverDomain = AppDomain.CreateDomain("TransferServer", null, AppDomain.CurrentDomain.SetupInformation);
			serverDomain.SetData("port", port);
			serverDomain.DoCallBack(StartTransferServer);
			// The server's files lie in the server's folder (here the test's own).
			string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiscTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				byte[] data = new byte[1234];
				new Random(5).NextBytes(data);
				string local = Path.Combine(dir, "local.bin"), onServer = Path.Combine(dir, "server.bin"), back = Path.Combine(dir, "back.bin");
				File.WriteAllBytes(local, data);
				// The client connects to the port the server domain was given, under the same name
				// used at the server end.
				UploadDownloadFile_Client.Create("127.0.0.1", port, "MiscTestsTransfer");

				UploadDownloadFile_Client.UploadFile(local, onServer, true);
				Assert.Equal(data, WaitForWholeFile(onServer, data.Length));
				UploadDownloadFile_Client.DownloadFile(onServer, back, true);
				Assert.Equal(data, WaitForWholeFile(back, data.Length));
				// Reads ten bytes at offset 700 of the server file straight through the remoting
				// object, and they must match bytes 700 to 709 of the original.
				Assert.Equal(data.Skip(700).Take(10), UploadDownloadFile_Client.remotingObj.Download_ReadServerFileBlock(onServer, 700, 10, true));

				// A shorter file sent up and fetched back replaces the longer one at each end.
				byte[] shorter = data.Take(300).Reverse().ToArray();
				string shortLocal = Path.Combine(dir, "short.bin");
				File.WriteAllBytes(shortLocal, shorter);
				UploadDownloadFile_Client.UploadFile(shortLocal, onServer, true);
				Assert.Equal(shorter, WaitForWholeFile(onServer, shorter.Length));
				UploadDownloadFile_Client.DownloadFile(onServer, back, true);
				Assert.Equal(shorter, WaitForWholeFile(back, shorter.Length));

				// A file missing on the server ends the download and leaves the local file closed.
				string none = Path.Combine(dir, "none.bin");
				UploadDownloadFile_Client.DownloadFile(Path.Combine(dir, "missing.bin"), none, true);
				FileStream closed = null;
				// Tries an exclusive open every 100 ms for up to 10 seconds, which succeeds only
				// once no other handle on the file is open.
				for (int i = 0; i < 100 && closed == null; i++, Thread.Sleep(100))
					try { closed = File.Open(none, FileMode.Open, FileAccess.ReadWrite, FileShare.None); }
					catch (IOException) { }
				Assert.NotNull(closed);
				closed.Close();
			}
			finally
			{
				AppDomain.Unload(serverDomain);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void AutoHideSlidesFormToEdgeAndBack()
		{
			using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 100), Size = new Size(300, 200) })
			using (Form away = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(200, 100), Size = new Size(300, 200) })
			{
				form.Show();
				away.Show();
				// Pumps pending messages so both forms are placed on screen before AutoHide reads
				// their positions.
				Application.DoEvents();
				AutoHide autoHide = new AutoHide(form);
				autoHide.Hidden = true;
				Assert.True(autoHide.Hidden);
				// At the left edge the 300-wide form moves to x = -298, leaving 2 pixels on
				// screen.
				Assert.Equal(new Point(-298, 100), form.Location);
				autoHide.Hidden = false;
				Assert.False(autoHide.Hidden);
				Assert.Equal(new Point(0, 100), form.Location);
				// A form off every edge stays where it is.
				AutoHide awayHide = new AutoHide(away);
				awayHide.Hidden = true;
				// Hidden stays false when the form touches no edge, so the property reports the
				// form's state, not what was asked.
				Assert.False(awayHide.Hidden);
				Assert.Equal(new Point(200, 100), away.Location);
			}
		}

		[Fact]
		public void DisposedAutoHideLeavesTheMovedFormAlone()
		{
			var errors = new List<Exception>();
			// Exceptions thrown by UI handlers during DoEvents are collected here, and none may
			// occur.
			ThreadExceptionEventHandler h = (s, e) => errors.Add(e.Exception);
			Application.ThreadException += h;
			try
			{
				using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(300, 200) })
				{
					form.Show();
					Application.DoEvents();
					IDisposable autoHide = new AutoHide(form);
					autoHide.Dispose();
					form.Location = new Point(120, 110);
					// Ten rounds of 50 ms give any timer AutoHide set up the chance to run; the
					// moved form must stay where it was put.
					for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(50); }
					Assert.Equal(new Point(120, 110), form.Location);
				}
			}
			finally { Application.ThreadException -= h; }
			Assert.Empty(errors);
		}

		[Fact]
		public void RunWhenStartIsRecordedAndRemoved()
		{
			// A unique name keeps this registry entry apart from any other, and the last call
			// removes it again.
			string name = "MiscTests_" + Guid.NewGuid().ToString("N");
			MiscFunc.RunWhenStart(true, name, "/opt/client/Client.exe");
			Assert.True(MiscFunc.IsRunWhenStart(name, "/opt/client/Client.exe"));
			// The check compares the stored path too, so the same name with another path does not
			// count as registered.
			Assert.False(MiscFunc.IsRunWhenStart(name, "/opt/other/Client.exe"));
			MiscFunc.RunWhenStart(false, name, "/opt/client/Client.exe");
			Assert.False(MiscFunc.IsRunWhenStart(name, "/opt/client/Client.exe"));
		}

		[Fact]
		public void CloneCopiesAndNeedToNewFormSeesDisposedForms()
		{
			List<string> source = new List<string> { "a", "b" };
			// The copy is separate: adding to it leaves the source at two items.
			List<string> copy = (List<string>)MiscFunc.Clone(source);
			copy.Add("c");
			Assert.Equal(new[] { "a", "b" }, source);
			Assert.Null(MiscFunc.Clone(null));
			Form form = new Form();
			// NeedToNewForm is true for no form or a disposed form, and false for a live one.
			Assert.True(MiscFunc.NeedToNewForm(null));
			Assert.False(MiscFunc.NeedToNewForm(form));
			form.Dispose();
			Assert.True(MiscFunc.NeedToNewForm(form));
		}

		[Fact]
		public void ZipRoundTrip()
		{
			byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "中文 end");
			byte[] packed = Zip.Compress(data);
			// Five thousand repeated characters compress well, so the packed bytes are shorter
			// than the input.
			Assert.True(packed.Length < data.Length);
			Assert.Equal(data, Zip.Decompress(packed));
			// Bytes that are not compressed data come back as an empty array rather than as an
			// exception.
			Assert.Empty(Zip.Decompress(new byte[] { 1, 2, 3 }));
		}

		[Fact]
		public void RingWrapsAroundAfterInsert()
		{
			Ring<string> ring = new Ring<string>(new[] { "a", "b", "c" });
			ring.InsertAfter("x", "a");
			List<string> seen = new List<string>();
			// Six steps over four items walk the ring once and then wrap to its first two: a, x,
			// b, c, a, x.
			for (int i = 0; i < 6; i++, ring.MoveToNext())
				seen.Add(ring.Current);
			Assert.Equal(new[] { "a", "x", "b", "c", "a", "x" }, seen);
		}

		[Fact]
		public void GeometryFindsPointsOnLinesRectsAndCircles()
		{
			Assert.True(Geometry.IsPointOnLine(new Point(0, 0), new Point(10, 10), new Point(5, 5)));
			Assert.False(Geometry.IsPointOnLine(new Point(0, 0), new Point(10, 10), new Point(11, 11)));
			// The last argument is a tolerance: a point 2 units off the line still counts, and one
			// 3 units off does not.
			Assert.True(Geometry.IsPointOnLine(new Point(0, 0), new Point(10, 0), new Point(5, 2), 2));
			Assert.False(Geometry.IsPointOnLine(new Point(0, 0), new Point(10, 0), new Point(5, 3), 2));
			Assert.True(Geometry.IsPointOnLines(new List<Point> { new Point(0, 0), new Point(10, 0), new Point(10, 10) }, new Point(10, 5)));
			Assert.True(Geometry.IsPointOnRect(new Rectangle(0, 0, 10, 10), new Point(10, 5)));
			Assert.False(Geometry.IsPointOnRect(new Rectangle(0, 0, 10, 10), new Point(5, 5)));
			// A zero-width rectangle and a point list ending in a repeated point must not count
			// the far point (500, 0) on the line through them as hit.
			Assert.False(Geometry.IsPointOnRect(new Rectangle(0, 0, 10, 0), new Point(500, 0)));
			Assert.False(Geometry.IsPointOnLines(new List<Point> { new Point(0, 0), new Point(10, 0), new Point(10, 0) }, new Point(500, 0), 2));
			// The circle is the one inscribed in the rectangle: (20, 10) lies on its edge, and the
			// centre (10, 10) does not.
			Assert.True(Geometry.IsPointOnCircle(new Rectangle(0, 0, 20, 20), new Point(20, 10)));
			Assert.False(Geometry.IsPointOnCircle(new Rectangle(0, 0, 20, 20), new Point(10, 10)));
			Assert.Equal(5, Geometry.Distance(new Point(0, 0), new Point(3, 4)));
		}

		[Fact]
		public void ImageHelperShrinksImagesAndLoadsIcons()
		{
			using (Bitmap big = new Bitmap(1000, 1000))
			using (Bitmap wide = new Bitmap(400, 200))
			{
				// The area is brought to at most 500000 with the aspect kept, here 705 × 705 =
				// 497025.
				Assert.Equal(new Size(705, 705), ImageHelper.LimitImageSize(big, 500000).Size);
				// Fitting inside 100 by 100 while keeping 2:1 gives 100 by 50.
				Assert.Equal(new Size(100, 50), ImageHelper.LimitImageSize(wide, 100, 100).Size);
				// An image already within the bounds is returned as the same instance.
				Assert.Same(wide, ImageHelper.LimitImageSize(wide, 400, 200));
				string file = Path.Combine(Path.GetTempPath(), "MiscTests_" + Guid.NewGuid().ToString("N") + ".png");
				wide.Save(file);
				try { Assert.Equal(new Size(400, 200), ImageHelper.LoadIcon(file).Size); }
				finally { File.Delete(file); }
			}
		}

		[Fact]
		public void ContainsHelperFindsEqualEndPoint()
		{
			List<IPEndPoint> set = new List<IPEndPoint> { new IPEndPoint(IPAddress.Loopback, 1), new IPEndPoint(IPAddress.Loopback, 2) };
			// A match is by address and port, and the instance stored in the list is returned.
			Assert.Same(set[1], ContainsHelper.Contains(set, new IPEndPoint(IPAddress.Parse("127.0.0.1"), 2)));
			Assert.Null(ContainsHelper.Contains(set, new IPEndPoint(IPAddress.Loopback, 3)));
		}

		[Fact]
		public void WalkersVisitParentsBeforeChildren()
		{
			List<string> seen = new List<string>();
			using (Form form = new Form())
			{
				Panel panel = new Panel { Name = "panel" };
				panel.Controls.Add(new Button { Name = "button" });
				form.Controls.Add(panel);
				form.Controls.Add(new TextBox { Name = "text" });
				FormControlsWalker walker = new FormControlsWalker();
				walker.OnControl += (control, param) => seen.Add(param + control.Name);
				// Each control is visited before its children, depth first, with the param passed
				// unchanged to every call.
				walker.WalkForm(form, ">");
			}
			Assert.Equal(new[] { ">panel", ">button", ">text" }, seen);

			seen.Clear();
			TreeView tree = new TreeView();
			// Builds a three-level chain under node 1 and a sibling 2; the walk finishes a node's
			// whole subtree before going to the next sibling.
			tree.Nodes.Add("1").Nodes.Add("1.1").Nodes.Add("1.1.1");
			tree.Nodes.Add("2");
			TreeViewWalker treeWalker = new TreeViewWalker();
			treeWalker.OnNode += (node, param) => seen.Add(node.Text);
			treeWalker.WalkTree(tree, null);
			Assert.Equal(new[] { "1", "1.1", "1.1.1", "2" }, seen);
		}
	}
}
