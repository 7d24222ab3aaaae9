/*
 * Drives a running server end to end through message round trips, then checks the database tables
 * (TUser, TCoupleRelation, TClassroom, TInstitude, TLeaveWord) directly. Client keeps every
 * received message in a locked list, and Wait and All remove what they return, so a reply
 * satisfies at most one wait. TwoClients is an xUnit class fixture: A and B are registered and
 * logged in once and shared by every test in the class. Friendships, logouts and room memberships
 * therefore carry over between tests, which run in xUnit's chosen order. Tests that need an
 * unshared or never-online account make extra clients or write users straight into the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelleLin.Data;
using MelleLin.DBService;
using MelleLin.Msgs;
using MelleLin.Net;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One client of the shared test server: a Network of its own (its own connection to
	/// 127.0.0.1:9000), keeping every message it receives.
	/// </summary>
	public sealed class Client : IDisposable
	{
		/// <summary>
		/// Activator with nonPublic true reaches Network's non-public parameterless constructor, so
		/// each Client gets its own Network instance and connection.
		/// </summary>
		public readonly Network Net = (Network)Activator.CreateInstance(typeof(Network), true);
		/// <summary>
		/// Every message received, in arrival order. The handler adds and the test thread reads and
		/// removes, so all access goes through a lock on this list.
		/// </summary>
		readonly List<Msg> _got = new List<Msg>();
		public User User;
		/// <summary>
		/// Valid only after User is assigned. Before that, reading Id throws
		/// NullReferenceException.
		/// </summary>
		public long Id { get { return User.Account; } }

		/// <summary>
		/// Subscribing in the constructor means nothing that arrives before a test starts waiting
		/// is lost. The lock guards against the handler running at the same moment as Wait or All.
		/// </summary>
		public Client() { Net.OnMsg += (n, m) => { lock (_got) _got.Add(m); }; }

		public void Send(Msg m) { Net.Send(m); }

		/// <summary>Takes the first received T that matches, waiting up to ms.</summary>
		public T Wait<T>(Func<T, bool> match = null, int ms = 4000) where T : Msg
		{
			// Polls every 50 ms for ms / 50 + 1 checks. The default 4000 gives 81 checks; any ms
			// below 50, even 0, still checks once.
			for (int i = 0; i <= ms / 50; i++)
			{
				lock (_got)
				{
					// Takes the earliest received T that passes match. Messages that don't match
					// stay in the list for later waits.
					T m = _got.OfType<T>().FirstOrDefault(x => match == null || match(x));
					if (m != null) { _got.Remove(m); return m; }
				}
				Thread.Sleep(50);
			}
			// Null after the timeout. Tests use this to assert that the server sent no reply.
			return null;
		}

		/// <summary>Waits ms and takes all received T.</summary>
		public List<T> All<T>(int ms = 1000) where T : Msg
		{
			// Always sleeps the whole ms, even when messages came early, so that late or unwanted
			// messages are collected too. All(0) only drains what is already there.
			Thread.Sleep(ms);
			lock (_got)
			{
				List<T> l = _got.OfType<T>().ToList();
				// Removes every T, including ones received during the sleep, and leaves messages
				// of other types in place.
				_got.RemoveAll(x => x is T);
				return l;
			}
		}

		/// <summary>
		/// Uses Wait's default 4000 ms. If no matching reply comes, the result is null, and a
		/// caller that reads a member from it fails with NullReferenceException rather than an
		/// assertion.
		/// </summary>
		public T Ask<T>(Msg m, Func<T, bool> match = null) where T : Msg { Send(m); return Wait<T>(match); }

		public void Dispose() { Net.Close(); }
	}

	/// <summary>
	/// Two users, each registered and logged in from a client of its own.
	/// </summary>
	public sealed class TwoClients : IDisposable
	{
		public readonly Client A = new Client(), B = new Client();

		public TwoClients()
		{
			A.User = ContactClassroomTests.MakeUser("1", "男");
			B.User = ContactClassroomTests.MakeUser("2", "女");
			// Registration must come before LogIn, because LogIn uses Id. Id is the account number
			// taken from the server's MRegisterResult and written back onto the local User.
			A.User.Account = A.Ask<MRegisterResult>(new MRegister(A.User)).NewAccount;
			B.User.Account = B.Ask<MRegisterResult>(new MRegister(B.User)).NewAccount;
			ContactClassroomTests.LogIn(A);
			ContactClassroomTests.LogIn(B);
		}

		public void Dispose() { A.Dispose(); B.Dispose(); }
	}

	/// <summary>
	/// The server parameter is never stored. Asking for it makes xUnit supply the "Server"
	/// collection's fixture to this class.
	/// </summary>
	[Collection("Server")]
	public class ContactClassroomTests : IClassFixture<TwoClients>
	{
		readonly Client A, B;
		public ContactClassroomTests(ServerFixture server, TwoClients c) { A = c.A; B = c.B; }

		/// <summary>
		/// A fresh Guid in each email keeps repeated registrations distinct. The password "pw" is
		/// the one LogIn sends.
		/// </summary>
		public static User MakeUser(string studyLevel, string sex)
		{
			User u = new User();
			u.NickName = "n" + studyLevel;
			u.Email = Guid.NewGuid() + "@school.example";
			u.Password = "pw";
			u.StudyLevel = studyLevel;
			u.Sex = sex;
			return u;
		}

		/// <summary>Registers a user straight in the database, with no endpoint, as TClassroom.Create makes rooms.</summary>
		static User NewUser(string studyLevel, string sex)
		{
			// No client is involved, so the user never comes online and its IPEndPoint stays null.
			// The search test reads u.Account afterwards, relying on AddAccount to fill it in.
			User u = MakeUser(studyLevel, sex);
			TUser.AddAccount(u);
			return u;
		}

		public static void LogIn(Client c)
		{
			// Logs in with the numeric account id as text and MakeUser's password. The test fails
			// if the reply is missing or not a success.
			Assert.True(c.Ask<MLoginResult>(new MLogin(c.Id.ToString(), "pw", OnlineStatus.Login)).Success);
		}

		[Fact]
		public void SearchContactFindsUsersByStudyLevelAndSex()
		{
			// Two users share the level but differ in sex, so the result shows that the sex key
			// really filters. The level string is used by no other test here.
			User u = NewUser("search-level", "女");
			NewUser("search-level", "男");
			Assert.Null(u.IPEndPoint);

			Dictionary<string, string> keys = new Dictionary<string, string>();
			keys[SearchKeyword.StudyLevel] = "search-level";
			keys[SearchKeyword.Sex] = "女";
			// 7 is a request id that each result echoes back, as checked below.
			A.Send(new MSearchContact(7, keys, 10, 0));
			// Each found user comes as a separate result message, so All collects for a second and
			// the accounts are compared as a sequence.
			List<MSearchContactResult> found = A.All<MSearchContactResult>();
			Assert.Equal(new[] { u.Account }, found.Select(r => r.User.Account));
			Assert.Equal(7, found[0].RequireID);

			keys[SearchKeyword.StudyLevel] = "nobody's level";
			A.Send(new MSearchContact(8, keys, 10, 0));
			// A search with no match sends no result message at all, rather than an empty one.
			Assert.Empty(A.All<MSearchContactResult>());
		}

		[Fact]
		public void AddContactMakesBothFriendsAndRemoveUndoesIt()
		{
			// A adds B. A's reply echoes A's id and the accepted ids. B, being online, gets its
			// own MAddContactResult naming A, followed by A's account info.
			MAddContactResult r = A.Ask<MAddContactResult>(new MAddContact(A.Id, new List<long> { B.Id }));
			Assert.Equal(A.Id, r.AccountID);
			Assert.Equal(new[] { B.Id }, r.ContactAccountIDs);
			Assert.Equal(new[] { A.Id }, B.Wait<MAddContactResult>().ContactAccountIDs);
			Assert.Equal(A.Id, B.Wait<MGetAccountInfoResult>().Info.Account);
			// The relation is stored in both directions: a lookup from B's side yields A.
			Assert.Equal(new[] { A.Id }, TCoupleRelation.GetRUsers(B.Id, CoupleRelationType.Friend));
			// The request names no ids, yet the reply is expected to list B among A's friends.
			A.Send(new MGetFriendsInfo(new List<long>()));
			Assert.Contains(A.All<MGetFriendsInfoResult>(), f => f.FriendsDetailInfo.Select(u => u.Account).SequenceEqual(new[] { B.Id }));

			// The remove reply is only checked to arrive. Its effect is checked through a fresh
			// friend list.
			Assert.NotNull(A.Ask<MRemoveContactResult>(new MRemoveContact(A.Id, new List<long> { B.Id })));
			A.Send(new MGetFriendsInfo(new List<long>()));
			// Passes as long as no friends-info reply lists B.
			Assert.DoesNotContain(A.All<MGetFriendsInfoResult>(), f => f.FriendsDetailInfo.Any(u => u.Account == B.Id));
		}

		[Fact]
		public void ARegisteredAccountThatNeverLoggedInIsAddedAsAnOfflineContact()
		{
			// c registers but never logs in, so the server holds u's account with no online
			// session behind it. adder is a separate logged-in client.
			using (Client c = new Client(), adder = new Client())
			{
				User u = MakeUser("never logged in", "女");
				u.Account = c.Ask<MRegisterResult>(new MRegister(u)).NewAccount;
				adder.User = MakeUser("adder", "男");
				adder.User.Account = adder.Ask<MRegisterResult>(new MRegister(adder.User)).NewAccount;
				LogIn(adder);
				Assert.Equal(new[] { u.Account }, adder.Ask<MAddContactResult>(new MAddContact(adder.Id, new List<long> { u.Account })).ContactAccountIDs);
				// The offline account is still added, but nothing is pushed to c's connection.
				Assert.Empty(c.All<MAddContactResult>());
				// The stored relation seen from the added account points back to adder.
				Assert.Equal(new[] { adder.Id }, TCoupleRelation.GetRUsers(u.Account, CoupleRelationType.Friend));
			}
		}

		[Fact]
		public void ChatReachesAnOnlineAccountIsStoredForAnOfflineOneAndDroppedForAnUnknownOne()
		{
			ChatData d = new ChatData();
			d.Text = "hello B";
			A.Send(new MChat(A.Id, B.Id, d, Ipports.Server));
			MChat got = B.Wait<MChat>();
			Assert.Equal(A.Id, got.AccountFrom);
			Assert.Equal("hello B", got.Data.Text);

			// Waiting for the logout reply ensures the chats below reach B while it is offline.
			// B's connection stays open.
			B.Ask<MLogoutResult>(new MLogout(B.Id, false));
			d.Text = "while you were away";
			A.Send(new MChat(A.Id, B.Id, d, Ipports.Server));
			// This id is used as an account that does not exist.
			A.Send(new MChat(A.Id, 99999, d, Ipports.Server));
			// Nothing reaches B while it is logged out, even though its connection is still open.
			Assert.Empty(B.All<MChat>());
			LogIn(B);
			// The chat sent while B was away is stored and delivered when B logs in again.
			Assert.Equal("while you were away", B.Wait<MChat>().Data.Text);
			Assert.Empty(TLeaveWord.GetLeaveWordsForSpecialAccount(99999));
			// All(0) drains at once: neither client has a stray or duplicate chat left.
			Assert.Empty(A.All<MChat>(0).Concat(B.All<MChat>(0)));
		}

		[Fact]
		public void BroadcastReachesTheOnlineAccountsItNames()
		{
			User off = NewUser("offline", "女");
			// The broadcast names B, which is online, and an account that only exists in the
			// database. The sender A is not named.
			A.Send(new MSystemBroadcast(new List<long> { B.Id, off.Account }, new BroadcastMsg(null, "notice", "http://127.0.0.1/"), Ipports.Server));
			MSystemBroadcast got = B.Wait<MSystemBroadcast>();
			Assert.Equal("notice", got.BroadcastMsg.Text);
			// A is not in the list, so it gets nothing. The offline account has no client, so its
			// side can't be checked here.
			Assert.Empty(A.All<MSystemBroadcast>());
		}

		static Classroom NewRoom(string name)
		{
			// Only the name and equal start and end values are set. The ids and the institute come
			// from the server on creation.
			Classroom room = new Classroom();
			room.ClassroomName = name;
			room.StartDate = room.EndDate = new DateTime(2026, 9, 1);
			return room;
		}

		[Fact]
		public void ClassroomIsCreatedFoundEnteredAndLeftWithRightMembers()
		{
			using (Client stranger = new Client())
			{
				// A client that never logged in asks to create a room and gets no reply within 1.5
				// s.
				stranger.Send(new MClassroom_Create(NewRoom("nobody's")));
				Assert.Null(stranger.Wait<MClassroom_CreateResult>(ms: 1500));
			}

			Classroom room = A.Ask<MClassroom_CreateResult>(new MClassroom_Create(NewRoom("Physics 7"))).Classroom;
			Assert.True(room.ClassroomId > 0);
			Assert.NotEmpty(TInstitude.GetByCreator(A.Id));
			// This holds when the room's institute is the first one GetByCreator returns for A.
			Assert.Equal(room.InstitudeId, TInstitude.GetByCreator(A.Id)[0].InstitudeId);
			A.Send(new MClassroom_GetClassroomListOfMyInstitude());
			Assert.Contains(A.All<MClassroom_GetClassroomListOfMyInstitudeResult>(), r => r.Classrooms.ContainsKey(room.ClassroomId));

			// The keyword is lower case while the name is "Physics 7", so matching ignores case.
			// Exactly one room must match across all result messages.
			B.Send(new MClassroom_Search(new List<string> { "physics 7" }));
			Assert.Equal(new[] { room.ClassroomId }, B.All<MClassroom_SearchResult>().SelectMany(r => r.Classrooms).Select(c => c.ClassroomId));
			B.Send(new MClassroom_Search(new List<string> { "chemistry" }));
			// A search with no match sends no result message.
			Assert.Empty(B.All<MClassroom_SearchResult>());

			// B enters first, so the member list holds only B.
			Classroom entered = B.Ask<MClassroom_EnterClassroomResult>(new MClassroom_EnterClassroom(B.Id, room.ClassroomId)).Classroom;
			Assert.Equal(new[] { B.Id }, entered.CurrentMembers);
			A.Ask<MClassroom_EnterClassroomResult>(new MClassroom_EnterClassroom(A.Id, room.ClassroomId));
			// When A enters, B is sent a GetClassroomResult with the members in entry order, B
			// then A. The filter skips updates about other rooms.
			Assert.Equal(new[] { B.Id, A.Id }, B.Wait<MClassroom_GetClassroomResult>(r => r.Infos[0].ClassroomId == room.ClassroomId).Infos[0].CurrentMembers);

			Assert.NotNull(A.Ask<MClassroom_QuitClassroomResult>(new MClassroom_QuitClassroom(A.Id, room.ClassroomId)));
			// After A quits, B, still inside, is sent the shrunk member list.
			Assert.Equal(new[] { B.Id }, B.Wait<MClassroom_GetClassroomResult>(r => r.Infos[0].ClassroomId == room.ClassroomId).Infos[0].CurrentMembers);
			Assert.NotNull(B.Ask<MClassroom_QuitClassroomResult>(new MClassroom_QuitClassroom(B.Id, room.ClassroomId)));
			// After the last member leaves, the stored list is empty, not null, since Assert.Empty
			// throws on null.
			Assert.Empty(TClassroom.Get(room.ClassroomId).CurrentMembers);

			// Reloads the room from the server, accepting only a one-room reply for this id. The
			// Modify below then sends the server's copy with only the name changed.
			room = A.Ask<MClassroom_GetClassroomResult>(new MClassroom_GetClassroom(new List<long> { room.ClassroomId }), r => r.Infos.Count == 1 && r.Infos[0].ClassroomId == room.ClassroomId).Infos[0];
			room.ClassroomName = "Physics 8";
			// A null Error means the change was accepted, as the database read below confirms.
			Assert.Null(A.Ask<MClassroom_ModifyResult>(new MClassroom_Modify(room, Ipports.Server)).Error);
			Assert.Equal("Physics 8", TClassroom.Get(room.ClassroomId).ClassroomName);

			// only its creator destroys it
			using (Client stranger = new Client())
			{
				// A client that never logged in gets no destroy reply.
				stranger.Send(new MClassroom_Destroy(new List<long> { room.ClassroomId }));
				Assert.Null(stranger.Wait<MClassroom_DestroyResult>(ms: 1500));
			}
			// B is logged in but is not the creator. Its reply lists no destroyed ids, and the
			// room is still stored.
			Assert.Empty(B.Ask<MClassroom_DestroyResult>(new MClassroom_Destroy(new List<long> { room.ClassroomId })).ClassroomIDs);
			Assert.NotNull(TClassroom.Get(room.ClassroomId));
			A.Ask<MClassroom_DestroyResult>(new MClassroom_Destroy(new List<long> { room.ClassroomId }));
			Assert.Null(TClassroom.Get(room.ClassroomId));
		}

		[Fact]
		public void VideoAndAudioGoToTheOtherMembersOnly()
		{
			// Both clients enter, so the room has two members, one to send and one to relay to.
			long id = A.Ask<MClassroom_CreateResult>(new MClassroom_Create(NewRoom("Relay"))).Classroom.ClassroomId;
			B.Ask<MClassroom_EnterClassroomResult>(new MClassroom_EnterClassroom(B.Id, id));
			A.Ask<MClassroom_EnterClassroomResult>(new MClassroom_EnterClassroom(A.Id, id));

			A.Send(new MClassroom_Video(id, A.Id, new byte[] { 1, 2, 3 }, Ipports.Server));
			A.Send(new MClassroom_Audio(id, A.Id, new byte[] { 4, 5 }, Ipports.Server));
			// B receives exactly the bytes A sent. A, the sender, receives neither message, as the
			// next two checks show.
			Assert.Equal(new byte[] { 1, 2, 3 }, B.Wait<MClassroom_Video>().VideoData);
			Assert.Equal(new byte[] { 4, 5 }, B.Wait<MClassroom_Audio>().AudioData);
			Assert.Empty(A.All<MClassroom_Video>());
			// The preceding All has already waited a second, so this one only drains.
			Assert.Empty(A.All<MClassroom_Audio>(0));
			// Both leave, so the room ends the test with no members.
			B.Ask<MClassroom_QuitClassroomResult>(new MClassroom_QuitClassroom(B.Id, id));
			A.Ask<MClassroom_QuitClassroomResult>(new MClassroom_QuitClassroom(A.Id, id));
		}

		[Fact]
		public void JoiningAClassListsItAmongMyClassrooms()
		{
			long id = A.Ask<MClassroom_CreateResult>(new MClassroom_Create(NewRoom("Joined"))).Classroom.ClassroomId;
			// The server answers with the same message type. JoinOrQuit true means the join was
			// taken.
			Assert.True(B.Ask<MClass_JoinOrQuit>(new MClass_JoinOrQuit(B.Id, id, true, "", Ipports.Server)).JoinOrQuit);
			B.Send(new MClassroom_GetClassroomListOfMyInstitude());
			// After joining, the room shows in B's list of its institute's classrooms, though A
			// created it.
			Assert.Contains(B.All<MClassroom_GetClassroomListOfMyInstitudeResult>(), r => r.Classrooms.ContainsKey(id));

			// Passing false quits the class, and the room drops out of B's list.
			B.Ask<MClass_JoinOrQuit>(new MClass_JoinOrQuit(B.Id, id, false, "", Ipports.Server));
			B.Send(new MClassroom_GetClassroomListOfMyInstitude());
			Assert.DoesNotContain(B.All<MClassroom_GetClassroomListOfMyInstitudeResult>(), r => r.Classrooms.ContainsKey(id));
		}

		[Fact]
		public void CourseIsAddedListedInTheTableAndRemoved()
		{
			long id = A.Ask<MClassroom_CreateResult>(new MClassroom_Create(NewRoom("With course"))).Classroom.ClassroomId;
			Course c = new Course(id);
			c.Name = "Optics";
			c.OpenTime = new DateTime(2026, 9, 2, 8, 0, 0);
			// The reply carries the stored course with a server-assigned CourseID.
			c = A.Ask<MCourse_CreateOrModifyResult>(new MCourse_CreateOrModify(c)).Course;
			Assert.True(c.CourseID > 0);

			// The room is new, so its course table holds only this course.
			List<Course> table = A.Ask<MCourse_GetCourseTableResult>(new MCourse_GetCourseTable(id)).CourseTable.Items;
			Assert.Equal(new[] { "Optics" }, table.Select(x => x.Name));
			Assert.Equal(c.CourseID, table[0].CourseID);

			A.Ask<MCourse_RemoveCourseResult>(new MCourse_RemoveCourse(new List<long> { c.CourseID }));
			// After removal by id, the room's table is empty again.
			Assert.Empty(A.Ask<MCourse_GetCourseTableResult>(new MCourse_GetCourseTable(id)).CourseTable.Items);
		}

		[Fact]
		public void ClassroomCostsKeepTheirFraction()
		{
			Classroom room = NewRoom("Costly");
			room.Costs = 12.5f;
			// Goes straight through the database. Create returns the new id, and Get reloads the
			// row. 12.5 is exactly representable as a float, so any rounding in storage would show
			// as 12 or 13.
			Assert.Equal(12.5f, TClassroom.Get(TClassroom.Create(room)).Costs);
		}
	}
}
