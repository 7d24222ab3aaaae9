/*
 * A static in-memory registry of User records keyed by account number. It also tracks which record
 * is the current user's. Lookups work by numeric id, by id text or by network endpoint. Online
 * status and endpoints are updated in bulk from an online-info list. Save writes every record to a
 * file in the application's startup folder. Setting MyAccount both stores the user and records its
 * id, then asks the main form to refresh its title. GetAllAccounts and GetAccount lock the
 * dictionary; the other members read and write it directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.DataMgr
{
    public static class AccountMgr
    {
        static AccountMgr()
        {
            _items = new Dictionary<long, User>();
            // The path is the startup folder joined with a backslash and the fixed name
            // AccountInfos.
            _fileFullName = Application.StartupPath + "\\AccountInfos";
        }

        /// <summary>
        /// 获取自己的通行证id
        /// </summary>
        private static long _myAccountId;
        /// <summary>
        /// 获取自己的通行证id
        /// </summary>
        public static long MyAccountId
        {
            get
            {
                return _myAccountId;
            }
            set
            {
                _myAccountId = value;
            }
        }

        public static List<long> AllAccountIDs
        {
            // Returns a new list of the keys, so callers can change it without touching the
            // registry.
            get { return new List<long>(_items.Keys); }
        }

        private static Dictionary<long, User> _items;
        private static readonly string _fileFullName;

        public static User MyAccount
        {
            get
            {
                if (MyAccountId > 0 && _items.ContainsKey(MyAccountId))
                    return _items[MyAccountId];
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    // The id is assigned before Set, so the getter already returns this record
                    // when RefreshTitle runs.
                    _myAccountId = value.Account;
                    Set(value);
                    if (InterfaceMgr.IMainForm != null)
                        InterfaceMgr.IMainForm.RefreshTitle();
                }
                else
                {
                    // Clearing only resets the id; the user's record stays in the dictionary.
                    _myAccountId = 0;
                }
            }
        }

        public static Dictionary<long, User> GetAllAccounts()
        {
            lock (_items)
            {
                // Copies the dictionary under the lock, but the User objects inside are the same
                // instances as in the registry.
                return new Dictionary<long, User>(_items);
            }
        }



        public static User GetAccountInfo(string accountID)
        {
            User userInfo;
            long id;
            // Text that does not parse as a long, such as "abc", gives null, the same as an
            // unknown id.
            if (long.TryParse(accountID, out id) && _items.TryGetValue(id, out userInfo))
            {
                return userInfo;
            }
            return null;
        }

        public static User GetAccount(IPEndPoint ipendpoint)
        {
            lock (_items)
            {
                // A linear scan that returns the first user whose endpoint has the same address
                // and port. Users with no endpoint are skipped.
                foreach (var item in _items.Values)
                    if (item.IPEndPoint != null && item.IPEndPoint.Equals(ipendpoint))
                        return item;
            }
            return null;
        }

        public static User GetAccountInfo(long accountID)
        {
            User userInfo;
            if (_items.TryGetValue(accountID, out userInfo))
                return userInfo;
            return null;
        }

        public static string GetAccountName(long accountID)
        {
            User info = GetAccountInfo(accountID);
            // Falls back from Name to NickName to the account number in parentheses, e.g.
            // "(12345)". An unknown id gives an empty string.
            if (info != null)
                if (!string.IsNullOrEmpty(info.Name))
                    return info.Name;
                else if (!string.IsNullOrEmpty(info.NickName))
                    return info.NickName;
                else
                    return "(" + info.Account.ToString() + ")";
            else
                return "";
        }

        public static IPEndPoint GetPeerNameFromAccountID(long accountID)
        {
            User user = GetAccountInfo(accountID);
            if (user != null)
                return user.IPEndPoint;
            else
                return null;
        }

        public static List<IPEndPoint> GetPeerNameFromAccountID(List<long> accountIDs)
        {
            List<IPEndPoint> list = new List<IPEndPoint>();
            // Unknown ids are skipped, so the result can be shorter than the input and not aligned
            // with it. A known user without an endpoint adds a null entry.
            foreach (long accountId in accountIDs)
            {
                User info = GetAccountInfo(accountId);
                if (info != null)
                    list.Add(info.IPEndPoint);
            }
            return list;
        }


        public static bool IsOnline(long accountID)
        {
            // Only the Login status counts as online. An unknown id returns false.
            if (_items.ContainsKey(accountID) && _items[accountID].OnlineStatus == OnlineStatus.Login)
            {
                return true;
            }
            return false;
        }

        public static bool ContainsAccount(long accountID)
        {
            return _items.ContainsKey(accountID);
        }

        public static void Set(User info)
        {
            if (info != null)
            {
                // Keyed by Account, so a record with an existing account replaces the stored
                // object.
                _items[info.Account] = info;
            }
        }

        public static void Set(List<User> infos)
        {
            if (infos != null)
            {
                foreach (var item in infos)
                {
                    // Null entries are ignored by the single-item Set.
                    Set(item);
                }
            }
        }

        public static void Set(UserOnlineInfoList onlineInfoList)
        {
            foreach (var item in onlineInfoList)
            {
                // Only updates users already in the registry; entries for unknown ids are dropped
                // and never added.
                User info = GetAccountInfo(item.UserID);

                if (info != null)
                {
                    info.OnlineStatus = item.OnlineStatus;
                    info.IPEndPoint = item.IPEndPoint;
                }
            }
        }

        public static void Save()
        {
            try
            {
                NetworkPackage package = new NetworkPackage();
                package.WriteInt(_items.Count);
                foreach (var item in _items.Values)
                {
                    // Marks each live record as logged out before writing, so the in-memory
                    // statuses change too, not just the file.
                    item.OnlineStatus = OnlineStatus.Logout;
                    item.WriteToNetworkPackage(package);
                }
                File.WriteAllBytes(_fileFullName, package.Data);
            }
            catch (System.Exception e)
            {
                // Failures are logged and swallowed, so the caller cannot tell whether the file
                // was written.
                Logger.Write(e);
            }
        }
    }
}
