/*
 * Checks the message and data layer in three ways. A friends-info reply is turned into bytes and
 * rebuilt by the message factory, keeping nulls, empty strings and the kind of a DateTime. User,
 * account and classroom objects print and report their managers when fields are left unset. A
 * package encrypted, saved to a temporary file and read back decrypts to the same list of strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using MelleLin.Data;
using MelleLin.Msgs;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void MessageRoundTripThroughPackageAndFactory()
        {
            // Local kind is set so the round trip is checked for the DateTimeKind as well as the
            // ticks, as asserted below.
            DateTime birthday = new DateTime(1990, 5, 17, 8, 30, 0, DateTimeKind.Local);
            UserOnlineInfoList online = new UserOnlineInfoList();
            online.Add(new UserOnlineInfo { UserID = 7, IPEndPoint = new IPEndPoint(IPAddress.Loopback, 4321), OnlineStatus = OnlineStatus.Login });
            // This entry has no endpoint, so the package must carry a null endpoint and read it
            // back as null.
            online.Add(new UserOnlineInfo { UserID = 8, IPEndPoint = null, OnlineStatus = OnlineStatus.Logout });
            UserList users = new UserList();
            // One user has a null email and a non-ASCII name, and the other has an empty name and
            // no birthday or endpoint: each value must come back as it was, not swapped between
            // null and empty.
            users.Add(new User { Account = 7, NickName = "小明", Email = null, Birthday = birthday, IPEndPoint = new IPEndPoint(IPAddress.Loopback, 4321) });
            users.Add(new User { Account = 8, NickName = "", Email = "b@example.org" });
            MGetFriendsInfoResult sent = new MGetFriendsInfoResult(online, users, Ipports.Server);

            byte[] wire = sent.ToNetworkPackage().Data;
            // Only the bytes cross over, so the factory must pick the message type from the data;
            // if it picks another type, the cast yields null and the NotNull assertion catches it.
            MGetFriendsInfoResult got = MsgFactory.CreateMsg(new NetworkPackage(wire)) as MGetFriendsInfoResult;

            Assert.NotNull(got);
            Assert.Equal(sent.MsgID, got.MsgID);
            Assert.Equal(MsgName.User_GetFriendsInfoResult, got.MsgName);
            Assert.Null(got.Error);
            // UsersIDs lists the ids in the order the entries were added.
            Assert.Equal(new long[] { 7, 8 }, got.FriendsOnlineInfo.UsersIDs);
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, 4321), got.FriendsOnlineInfo[0].IPEndPoint);
            Assert.Null(got.FriendsOnlineInfo[1].IPEndPoint);
            Assert.Equal(OnlineStatus.Logout, got.FriendsOnlineInfo[1].OnlineStatus);
            Assert.Equal("小明", got.FriendsDetailInfo[0].NickName);
            Assert.Null(got.FriendsDetailInfo[0].Email);
            Assert.Equal(birthday, got.FriendsDetailInfo[0].Birthday);
            Assert.Equal(DateTimeKind.Local, got.FriendsDetailInfo[0].Birthday.Kind);
            Assert.Equal("", got.FriendsDetailInfo[1].NickName);
            Assert.Equal("b@example.org", got.FriendsDetailInfo[1].Email);
            // A message with no fields of its own and no error is exactly the header Msg names.
            Assert.Equal(Msg.HeaderLength, new MFileShare_GetFileList(Ipports.Server).ToNetworkPackage().Data.Length);
        }

        [Fact]
        public void AccountsAndClassroomWithUnsetFieldsPrintAndNameTheirManagers()
        {
            // Only containment is asserted here, so the spaces around the nick name are left
            // unchecked for User.
            Assert.Contains("(7) a@example.org", new User { Account = 7, NickName = " 小明 ", Email = "a@example.org" }.ToString());
            // AccountDetails is expected to drop the leading space of the nick name and end with a
            // space after the bracketed account.
            Assert.Equal("小明(7) ", new AccountDetails { Account = 7, NickName = " 小明" }.ToString());

            Classroom room = new Classroom();
            // Setting only Creator is expected to make the creator the sole manager; with
            // CurrentMembers unset no manager counts as present, and once the creator is a member
            // one does.
            room.Creator = 7;
            Assert.Equal(new List<long> { 7 }, room.Managers);
            Assert.False(room.HasManagerBeInClassroom());
            room.CurrentMembers = new List<long> { 7 };
            Assert.True(room.HasManagerBeInClassroom());
        }

        [Fact]
        public void EncryptedSavedFileReadsBack()
        {
            // A unique name keeps repeated runs apart, and the finally block deletes the file even
            // when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), "LibraryTests_" + Guid.NewGuid().ToString("N"));
            try
            {
                NetworkPackage saved = new NetworkPackage();
                saved.Write(new List<string> { "alice", "张三" });
                // The plain bytes are taken before Encrypt, and the test expects the file's bytes
                // to differ from them.
                byte[] plain = saved.Data;
                saved.Encrypt();
                File.WriteAllBytes(path, saved.Data);

                byte[] onDisk = File.ReadAllBytes(path);
                Assert.NotEqual(plain, onDisk);
                NetworkPackage loaded = new NetworkPackage(onDisk);
                // The loaded package must be decrypted before Read, the reverse of the order used
                // to save it.
                loaded.Decrypt();
                List<string> names;
                loaded.Read(out names);
                Assert.Equal(new[] { "alice", "张三" }, names);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
