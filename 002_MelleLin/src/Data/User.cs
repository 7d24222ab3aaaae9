/*
 * Describes one account. It holds profile text, login and presence data, a header image looked up
 * by file name, and helpers that format it for display or match it against search keywords.
 * Serialization to a NetworkPackage writes and reads the fields in one fixed order. UserList wraps
 * a list of users with a count prefix so a whole list travels in one package.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelleLin.Misc;

namespace MelleLin.Data
{
    [Serializable]
    public class User : INetworkPackageSupport,IMatchKeyword
    {
        public long Account;
        public string Password;
        public string NickName;
        public string Name;
        /// <summary>
        /// Defaults to the moment the object is created until a package or caller sets it.
        /// </summary>
        public DateTime Birthday = DateTime.Now;
        public string Sex;
        public string Email;
        public string QQ;
        public long Guardian;
        public string MobilePhone;
        public string Address;
        public string Note;
        /// <summary>
        /// File name looked up by HeaderImage inside the Resources\Header folder under the startup
        /// path.
        /// </summary>
        public string HeaderImageName = "22.jpg";

        public string StudyLevel;
        public int Coins;

        public OnlineStatus OnlineStatus;
        public IPEndPoint IPEndPoint;

        /// <summary>
        /// Every access loads a fresh Image from disk and hands it to the caller. It tries the
        /// named file first, then falls back to a .jpg in the header folder. It returns null when
        /// neither exists or when loading throws; the exception is logged.
        /// </summary>
        public Image HeaderImage
        {
            get
            {
                try
                {
                    string filePath = Path.Combine(Application.StartupPath, "Resources", "Header") + Path.DirectorySeparatorChar + HeaderImageName;
                    if (File.Exists(filePath))
                    {
                        return Image.FromFile(filePath);
                    }

                    // Fallback when HeaderImageName is not found: the first .jpg that
                    // Directory.GetFiles lists in that folder, not searching subfolders.
                    string[] files = Directory.GetFiles(Path.Combine(Application.StartupPath, "Resources", "Header"), "*.jpg", SearchOption.TopDirectoryOnly);
                    if (files.Length > 0)
                    {
                        return Image.FromFile(files[0]);
                    }
                    return null;
                }
                catch (Exception e)
                {
                    Logger.Write(e);
                    return null;
                }
            }
        }

        #region 辅助函数
        /// <summary>
        /// Trims the editable text fields in place; null fields stay null because of the ?.
        /// operator. Account, Password and the header name are left untouched.
        /// </summary>
        public void TrimAllFields()
        {
            NickName = NickName?.Trim();
            Name = Name?.Trim();
            Sex = Sex?.Trim();
            Email = Email?.Trim();
            QQ = QQ?.Trim();
            MobilePhone = MobilePhone?.Trim();
            Address = Address?.Trim();
            Note = Note?.Trim();
        }

        public override string ToString()
        {
            // Calling ToString therefore also trims the object's own fields as a side effect.
            TrimAllFields();

            string str = ToString_AccountName() + "(" + Account.ToString() + ") " + Sex + " " + Email + " " + QQ + " " + MobilePhone + " " + Address + " " + Note;
            // Empty fields leave runs of spaces. For example, "A(1)  x" becomes "A(1) x". The loop
            // repeats because one Replace pass turns three spaces into two.
            while (str.Contains("  "))
            {
                str = str.Replace("  ", " ");
            }
            return str;
        }

        public string ToString_AccountName_Note()
        {
            return ToString_AccountName() + "  " + Note;
        }

        public string ToString_AccountName()
        {
            // Prefers Name, then NickName, then the bare number. For example, Name "Li" with
            // Account 7 gives "Li(7)"; with both names empty it gives "7".
            if (!string.IsNullOrEmpty(Name))
                return Name + "(" + Account.ToString() + ")";
            else if (!string.IsNullOrEmpty(NickName))
                return NickName + "(" + Account.ToString() + ")";
            else
                return Account.ToString();
        }

        public string ToString_AccountName_IpPort()
        {
            // IPEndPoint must be set, since ToString is called on it directly.
            return ToString_AccountName() + "  " + IPEndPoint.ToString();
        }

        #endregion

        public bool MatchKeyword(string keyword)
        {
            // Case-sensitive substring test over the account number and eight text fields. Each of
            // those text fields must be non-null, because Contains is called on every one that is
            // reached before a match.
            return Account.ToString().Contains(keyword) ||
                NickName.Contains(keyword) ||
                Name.Contains(keyword) ||
                Sex.Contains(keyword) ||
                Email.Contains(keyword) ||
                QQ.Contains(keyword) ||
                MobilePhone.Contains(keyword) ||
                Address.Contains(keyword) ||
                Note.Contains(keyword);
        }

        /// <summary>
        /// All keywords must match; a user fails as soon as one keyword is missing. An empty array
        /// returns true.
        /// </summary>
        public bool MatchKeyword(string[] keywords)
        {
            foreach (string keyword in keywords)
            {
                if (!MatchKeyword(keyword)) return false;
            }
            return true;
        }

        #region INetworkPackageSupport 成员

        /// <summary>
        /// The write order is the wire format: ReadFromNetworkPackage must read the same types in
        /// exactly this sequence, or every later field shifts.
        /// </summary>
        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteLong(Account);
            package.WriteString(Password);
            package.WriteInt((int)OnlineStatus);
            package.WriteIPEndPoint(IPEndPoint);
            package.WriteString(NickName);
            package.WriteString(Name);
            package.WriteString(Sex);
            package.WriteDateTime(Birthday);
            package.WriteString(Email);
            package.WriteString(QQ);
            package.WriteString(MobilePhone);
            package.WriteString(Address);
            package.WriteString(Note);
            package.WriteString(HeaderImageName);
            package.WriteString(StudyLevel);
            package.WriteInt(Coins);
        }

        /// <summary>
        /// Mirrors WriteToNetworkPackage field for field; OnlineStatus travels as its int value.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            Account = package.ReadLong();
            Password = package.ReadString();
            OnlineStatus = (OnlineStatus)package.ReadInt();
            IPEndPoint = package.ReadIPEndPoint();
            NickName = package.ReadString();
            Name = package.ReadString();
            Sex = package.ReadString();
            Birthday = package.ReadDateTime();
            Email = package.ReadString();
            QQ = package.ReadString();
            MobilePhone = package.ReadString();
            Address = package.ReadString();
            Note = package.ReadString();
            HeaderImageName = package.ReadString();
            StudyLevel = package.ReadString();
            Coins = package.ReadInt();
        }
        #endregion
    }

    /// <summary>
    /// List of users that serializes as a count followed by each user's own package fields.
    /// </summary>
    public class UserList : List<User>, INetworkPackageSupport
    {
        public UserList()
        {
        }

        public UserList(List<User> users)
        {
            AddRange(users);
        }

        /// <summary>
        /// Builds a new list of account numbers on each access, in list order.
        /// </summary>
        public List<long> UsersIDs
        {
            get
            {
                List<long> list = new List<long>();
                foreach (User u in this)
                    list.Add(u.Account);
                return list;
            }
        }

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.Write(Count);
            for (int i = 0; i < Count; i++)
            {
                this[i].WriteToNetworkPackage(package);
            }
        }

        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            // Appends the decoded users to whatever the list already holds; it does not clear
            // first.
            int count = package.ReadInt();
            for (int i = 0; i < count; i++)
            {
                User u = new User();
                u.ReadFromNetworkPackage(package);
                Add(u);
            }
        }
    }
}
