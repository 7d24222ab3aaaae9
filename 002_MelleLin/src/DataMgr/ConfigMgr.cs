/*
 * Keeps one in-memory Config per logged-in account: shared files, friend ids, a password hash and
 * a skin colour seed. Load reads the account's .cfg file, runs the bytes through
 * NetworkPackage.Decrypt and deserializes them with BinaryFormatter. It then applies the colour
 * seed and subscribes to colour changes so later changes are stored back into Items. Save
 * serializes, encrypts and writes the same file, then clears Items, so Load must run again before
 * Items is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MelleLin.Data;
using MelleLin.Misc;
using System.Security.Cryptography;
using System.Drawing;

namespace MelleLin.DataMgr
{
    public static class ConfigMgr
    {
        [Serializable]
        public class Config
        {
            private Dictionary<string/*filePath*/, string/*desc*/> _mySharedFiles;
            /// <summary>
            /// Each read drops entries whose file no longer exists on disk and returns the live
            /// dictionary, not a copy.
            /// </summary>
            public Dictionary<string/*filePath*/, string/*desc*/> MySharedFiles
            {
                get
                {
                    if (_mySharedFiles == null)
                    {
                        _mySharedFiles = new Dictionary<string, string>();
                    }

                    // Enumerates a copy because removing keys from the dictionary while iterating
                    // its own Keys would throw InvalidOperationException.
                    Dictionary<string, string> mySharedFiles = new Dictionary<string, string>(_mySharedFiles);
                    foreach (string file in mySharedFiles.Keys)
                        if (!File.Exists(file))
                            _mySharedFiles.Remove(file);

                    return _mySharedFiles;
                }
                set
                {
                    _mySharedFiles = value;
                }
            }

            private List<long> _myFriendsIDs;
            public List<long> MyFriendsIDs
            {
                get
                {
                    if (_myFriendsIDs == null) _myFriendsIDs = new List<long>();
                    return _myFriendsIDs;
                }
            }

            /// <summary>
            /// Reads the ids from the static ConfigMgr.Items instance and resolves only those
            /// AccountMgr knows. Unknown ids are skipped, so the result can be shorter than the id
            /// list.
            /// </summary>
            public List<User> MyFriends
            {
                get
                {
                    List<User> friends = new List<User>();
                    foreach (long id in ConfigMgr.Items.MyFriendsIDs)
                        if (AccountMgr.AllAccountIDs.Contains(id))
                            friends.Add(AccountMgr.GetAccountInfo(id));
                    return friends;
                }
            }
            /// <summary>
            /// Duplicate ids are ignored, so each friend id appears at most once.
            /// </summary>
            public void AddFriend(long friendId)
            {
                if (!MyFriendsIDs.Contains(friendId)) MyFriendsIDs.Add(friendId);
            }

            public void AddFriend(List<long> friendsIDs)
            {
                foreach (long friendId in friendsIDs)
                    AddFriend(friendId);
            }
            /// <summary>
            /// Stores each user's data in AccountMgr first, so MyFriends can resolve the id
            /// afterwards.
            /// </summary>
            public void AddFriend(List<User> friends)
            {
                foreach (User u in friends)
                {
                    AccountMgr.Set(u);
                    AddFriend(u.Account);
                }
            }

            public void RemoveFriend(long friend)
            {
                MyFriendsIDs.Remove(friend);
            }

            public void RemoveFriend(List<long> friends)
            {
                foreach (long f in friends)
                    RemoveFriend(f);
            }

            public string HashedPassword;//用户配置文件密码

            /// <summary>
            /// Default skin seed; Load applies a seed only when its alpha is non-zero.
            /// </summary>
            public Color ColorSeed = Color.FromArgb(250, 254, 174);//皮肤
        }

        /// <summary>
        /// Shared state for the current account; Save sets it to null after writing.
        /// </summary>
        private static Config _items=new Config();
        public static Config Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// On a missing file or any read failure the current _items is kept. If that is null, for
        /// example after a Save, a fresh Config replaces it, so Items is non-null after Load.
        /// </summary>
        public static void Load(long accountID)
        {
            string path = PathConst.GetUserDataFilePath_ConfigFile(accountID);
            if (File.Exists(path))
            {
                try
                {
                    #region 反序列化已加密的配置文件到内存
                    BinaryFormatter serializer = new BinaryFormatter();
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        byte[] encryptedBytes = new byte[fs.Length];
                        fs.Read(encryptedBytes, 0, encryptedBytes.Length);

                        NetworkPackage package = new NetworkPackage(encryptedBytes);
                        package.Decrypt();
                        // The 'as' cast yields null when the stream holds another type; the null
                        // check below then substitutes a new Config.
                        _items = serializer.Deserialize(new MemoryStream(package.Data)) as Config;
                    }
                    #endregion
                }
                catch 
                {
                    Logger.Write("读取账户信息失败");
                }
            }

            if (_items == null)
            {
                _items = new Config();
            }
            else
            {
                if(Items.ColorSeed.A!=0)
                Gui.Colors.AffectColorsBySeed(Items.ColorSeed);
            }
            // Subscribes on every call, so calling Load several times attaches the handler once
            // per call.
            Gui.Colors.OnColorSettingChanged += new Gui.Colors.ColorSettingChangedEventHandler(Colors_OnColorSettingChanged);
        }

        static void Colors_OnColorSettingChanged(Color seed)
        {
            Items.ColorSeed = seed;
        }

        /// <summary>
        /// Exceptions are logged and swallowed; when writing fails, _items is left as it was.
        /// </summary>
        public static void Save(long accountID)
        {
            try
            {
                string path = PathConst.GetUserDataFilePath_ConfigFile(accountID);

                #region 利用自定义加密技术序列化到文件中
                BinaryFormatter serializer = new BinaryFormatter();
                using (MemoryStream ms = new MemoryStream())
                {
                    serializer.Serialize(ms, _items);

                    NetworkPackage package = new NetworkPackage(ms.ToArray());
                    package.Encrypt();
                    File.WriteAllBytes(path, package.Data);
                }
                #endregion
                // After a successful save Items returns null until the next Load.
                _items = null;
            }
            catch (Exception e)
            {
                Logger.Write(e);
            }
        }
    }
}
