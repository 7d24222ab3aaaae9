/*
 * Exercises the client's static data managers directly, the way the client program calls them.
 * Because their state is static and lives for the whole test run, each test picks account ids of
 * its own. The file-backed managers are checked twice: the saved bytes must not contain the plain
 * text, and a reload must give the values back. For managers that read their file in the static
 * constructor, Restart re-runs it to stand for the next program start. Files and folders written
 * by a test are deleted in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using MelleLin.Data;
using MelleLin.DataMgr;
using MelleLin.Msgs;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The client's data managers as the client program uses them. They are static, so the
	/// tests share one class (run one after another) and use account ids of their own.
	/// Files go beside the test host (Application.StartupPath), paths with backslashes
	/// (MONO_IOMAP=all), and are removed afterwards.
	/// </summary>
	public class DataMgrTests
	{
		/// <summary>
		/// Stands for an online peer. A new IPEndPoint with the same address and port is built
		/// later to show that lookup compares by value, not by reference.
		/// </summary>
		static readonly IPEndPoint Ep7 = new IPEndPoint(IPAddress.Loopback, 4321);

		// The managers that load their file when the program starts do it in their static
		// constructor: running it again is the next start.
		static void Restart(Type manager)
		{
			// Invoke(null, null) re-runs the type's static initialisation on the live type,
			// resetting what it assigns and reading the file again. A type with no static
			// constructor or static field initialisers has a null TypeInitializer and would throw
			// here.
			manager.TypeInitializer.Invoke(null, null);
		}

		static bool Contains(byte[] data, string text)
		{
			// Looks for text in the bytes read as UTF-8. False only shows the text isn't stored as
			// plain UTF-8.
			return Encoding.UTF8.GetString(data).Contains(text);
		}

		[Fact]
		public void MyAccountIsSetAndReadBack()
		{
			AccountMgr.MyAccountId = 42;
			Assert.Equal(42, AccountMgr.MyAccountId);
			// Assigning MyAccount also changes MyAccountId, from 42 to the new account's 43.
			AccountMgr.MyAccount = new User { Account = 43, Name = "我" };
			Assert.Equal(43, AccountMgr.MyAccountId);
			Assert.Equal("我", AccountMgr.MyAccount.Name);
		}

		[Fact]
		public void FriendsInfoFromServerFillsAccounts()
		{
			UserOnlineInfoList online = new UserOnlineInfoList();
			online.Add(new UserOnlineInfo { UserID = 8, OnlineStatus = OnlineStatus.Logout });
			online.Add(new UserOnlineInfo { UserID = 7, IPEndPoint = Ep7, OnlineStatus = OnlineStatus.Login });
			UserList users = new UserList();
			users.Add(new User { Account = 8, Name = "", NickName = "小红" });
			users.Add(new User { Account = 7, Name = "小明" });
			users.Add(new User { Account = 9 });
			// The result is serialised to a package and parsed back through MsgFactory, so the
			// managers are fed what a client would read off the wire.
			MGetFriendsInfoResult got = (MGetFriendsInfoResult)MsgFactory.CreateMsg(new NetworkPackage(
				new MGetFriendsInfoResult(online, users, Ipports.Server).ToNetworkPackage().Data));

			AccountMgr.Set(got.FriendsDetailInfo);
			AccountMgr.Set(got.FriendsOnlineInfo);

			// Names fall back in order. Account 7 has a Name. Account 8's Name is empty, so its
			// NickName is used. Account 9 has neither and gets "(9)". Account 10 was never set and
			// gets "".
			Assert.Equal("小明", AccountMgr.GetAccountName(7));
			Assert.Equal("小红", AccountMgr.GetAccountName(8));
			Assert.Equal("(9)", AccountMgr.GetAccountName(9));
			Assert.Equal("", AccountMgr.GetAccountName(10));
			Assert.True(AccountMgr.IsOnline(7));
			// Online status comes from the online list: 8 is Logout, so it is offline and has no
			// peer endpoint.
			Assert.False(AccountMgr.IsOnline(8));
			Assert.Equal(Ep7, AccountMgr.GetPeerNameFromAccountID(7));
			Assert.Null(AccountMgr.GetPeerNameFromAccountID(8));
			// Known accounts without an endpoint (8, 9) are passed by.
			Assert.Equal(7, AccountMgr.GetAccount(new IPEndPoint(IPAddress.Loopback, 4321)).Account);
			// No account has this port, so the lookup returns null.
			Assert.Null(AccountMgr.GetAccount(new IPEndPoint(IPAddress.Loopback, 1)));
		}

		[Fact]
		public void SettingsSavedEncryptedAndLoaded()
		{
			// A private account id keeps this test's user folder apart from others. The whole
			// folder is deleted afterwards.
			const long me = 9101;
			string shared = Path.GetTempFileName();
			string folder = PathConst.GetUserDataFolder(me);
			try
			{
				ConfigMgr.Load(me);
				// The duplicate 7 is stored once, in first-seen order, giving 7 then 8.
				ConfigMgr.Items.AddFriend(new List<long> { 7, 8, 7 });
				// The key is a real temporary file path, deleted in finally.
				ConfigMgr.Items.MySharedFiles[shared] = "notes";
				ConfigMgr.Items.HashedPassword = "c2VjcmV0";
				ConfigMgr.Items.ColorSeed = Color.FromArgb(12, 34, 56);
				ConfigMgr.Save(me);

				byte[] onDisk = File.ReadAllBytes(PathConst.GetUserDataFilePath_ConfigFile(me));
				// Neither the password value nor the type name appears in the file, so it is not
				// plain text or a readable serialisation naming the class.
				Assert.False(Contains(onDisk, "c2VjcmV0") || Contains(onDisk, "ConfigMgr"));

				ConfigMgr.Load(me);
				Assert.Equal(new long[] { 7, 8 }, ConfigMgr.Items.MyFriendsIDs);
				Assert.Equal("notes", ConfigMgr.Items.MySharedFiles[shared]);
				Assert.Equal("c2VjcmV0", ConfigMgr.Items.HashedPassword);
				// Compared as ARGB because Color equality also compares name and known-colour
				// state, which a loaded colour need not share.
				Assert.Equal(Color.FromArgb(12, 34, 56).ToArgb(), ConfigMgr.Items.ColorSeed.ToArgb());
			}
			finally
			{
				File.Delete(shared);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void CatalogSavedEncryptedAndLoadedAtStart()
		{
			// The file CatalogMgr saves to, beside the test host.
			string file = Path.Combine(Application.StartupPath, "Catalog");
			try
			{
				Catalog root = new Catalog(1, "资源库");
				root.Children[2] = new Catalog(2, "数学");
				root.Children[2].Children[3] = new Catalog(3, "代数");
				root.Children[4] = new Catalog(4, "语文");
				CatalogMgr.Catalog = root;
				CatalogMgr.Save();
				Assert.False(Contains(File.ReadAllBytes(file), "代数"));

				// Restarting reloads the catalog from disk. NotSame proves a new tree was built
				// rather than the old one kept.
				Restart(typeof(CatalogMgr));
				Catalog loaded = CatalogMgr.Catalog;
				Assert.NotSame(root, loaded);
				Assert.Equal("资源库", loaded.CatalogName);
				// The children come back with keys 2 and 4, in that order, and the nesting is
				// kept.
				Assert.Equal(new long[] { 2, 4 }, loaded.Children.Keys);
				Assert.Equal("代数", loaded.Children[2].Children[3].CatalogName);
				Assert.Equal("语文", loaded.Children[4].CatalogName);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void LoginHistoryMostRecentFirstSavedAndLoadedAtStart()
		{
			string file = Path.Combine(Application.StartupPath, "LoginHistroy");
			try
			{
				// Clear first, so history left in static state or an old file doesn't leak in.
				LoginHistroyMgr.Clear();
				LoginHistroyMgr.Add("alice");
				LoginHistroyMgr.Add("张三");
				// Re-adding a present name moves it to the front without a duplicate. Adding the
				// first name gives it alone; the second goes in front of it; adding the first
				// again brings it back to the front, ahead of the second.
				LoginHistroyMgr.Add("alice");
				Assert.Equal(new[] { "alice", "张三" }, LoginHistroyMgr.LoginSuccessAccountHistroy);
				LoginHistroyMgr.Save();
				Assert.False(Contains(File.ReadAllBytes(file), "alice"));

				Restart(typeof(LoginHistroyMgr));
				Assert.Equal(new[] { "alice", "张三" }, LoginHistroyMgr.LoginSuccessAccountHistroy);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ClassroomsMembersAndCourseTable()
		{
			// 9200 is "me". 9201 is known with an endpoint; 9202 is never set.
			AccountMgr.MyAccountId = 9200;
			AccountMgr.Set(new User { Account = 9201, IPEndPoint = Ep7 });
			ClassroomMgr.Set(new Classroom { ClassroomId = 9300, CourseID = 9400, CurrentMembers = new List<long> { 9201, 9200, 9202 } });
			ClassroomMgr.MyClassroom_Add(9300);
			// Adding the same classroom a second time is ignored, so MyClassrooms holds 9300 once.
			ClassroomMgr.MyClassroom_Add(9300);
			// Course 9401 belongs to another room, so it is left out of 9300's table.
			CourseMgr.Set(new List<Course> {
				new Course(9300) { CourseID = 9400, Teachers = new List<long> { 9201 } },
				new Course(9301) { CourseID = 9401 },
				new Course(9300) { CourseID = 9402 } });

			Assert.Equal(new long[] { 9300 }, ClassroomMgr.MyClassrooms);
			Dictionary<long, IPEndPoint> members = ClassroomMgr.GetMemberPeerNameExceptMyself(9300);
			// My own id is dropped and the order 9201, 9202 is kept. The unknown 9202 maps to null
			// rather than being left out.
			Assert.Equal(new long[] { 9201, 9202 }, members.Keys);
			Assert.Equal(Ep7, members[9201]);
			Assert.Null(members[9202]);
			// Teachers come from the course named by the room's CourseID, 9400, not from 9402.
			Assert.Equal(new long[] { 9201 }, ClassroomMgr.GetCurrentTeachers(9300));
			Assert.Equal(new long[] { 9400, 9402 }, CourseMgr.GetCourseTable(9300).Items.ConvertAll(c => c.CourseID));
		}
	}
}
