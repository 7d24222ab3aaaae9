/*
 * Holds one user's profile, contact, guardian and school fields along with two lists of course
 * IDs, and moves them across the network through NetworkPackage. WriteToNetworkPackage and
 * ReadFromNetworkPackage must visit the fields in exactly the same order and with the same types,
 * because the package carries no field names. The display helpers build text from Name, NickName
 * or the account number. The keyword matchers look for substrings in the account number and the
 * text fields. ToString trims the string fields in place before formatting, so calling it changes
 * the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MelleLin.Data
{
    [Serializable]
    public class AccountDetails: INetworkPackageSupport,IMatchKeyword
    {
        public long Account;
        public string Password;
        public string NickName;
        public string Name;
        public string Sex;
        public DateTime Birthday;
        public string Email;
        public string QQ;
        public string MSN;
        public string MobilePhone;
        public string Address;
        public string Note;
        public OnlineStatus OnlineStatus;
        public IPEndPoint IPEndPoint;

        public string GenearchName;
        public string GenearchTelephone;
        public string GenearchMobilephone;
        public string School;
        public string Grade;
        public string Class;

        /// <summary>
        /// Both course lists stay free of duplicate IDs as long as entries go through the _Add
        /// helpers below; ReadFromNetworkPackage replaces the list objects outright.
        /// </summary>
        public List<long> CoursesEstablished = new List<long>();
        public List<long> CoursePickedOut = new List<long>();
        /// <summary>
        /// File name that HeaderImage looks up under the Resources\Header folder beside the
        /// executable.
        /// </summary>
        public string HeaderImageName = "1.bmp";

        /// <summary>
        /// Reads the file from disk on every get and returns a new Image, or null when the file is
        /// missing; the caller owns the returned Image, and Image.FromFile keeps the file open
        /// until that Image is disposed.
        /// </summary>
        public Image HeaderImage
        {
            get
            {
                string path = System.Windows.Forms.Application.StartupPath + 
                    "\\Resources\\Header\\" + HeaderImageName;
                if (File.Exists(path))
                    return System.Drawing.Image.FromFile(path);
                else
                    return null;
            }
        }

        public void CoursesEstablished_Add(long courseID)
        {
            // Contains is a linear scan, so adding costs O(n), but repeating an ID leaves a single
            // entry.
            if (!this.CoursesEstablished.Contains(courseID))
                this.CoursesEstablished.Add(courseID);
        }

        public void CoursesPickedOut_Add(long courseID)
        {
            if (!this.CoursePickedOut.Contains(courseID))
                this.CoursePickedOut.Add(courseID);
        }

        /// <summary>
        /// Does nothing when the ID is absent; List.Remove deletes only the first occurrence, which
        /// is the only one when IDs were added through CoursesPickedOut_Add.
        /// </summary>
        public void CoursePickedOut_Remove(long courseID)
        {
            if (this.CoursePickedOut.Contains(courseID))
                this.CoursePickedOut.Remove(courseID);
        }

        /// <summary>
        /// The ?. operator leaves null fields null instead of throwing; Password and
        /// HeaderImageName are not trimmed.
        /// </summary>
        public void TrimAllFields()
        {
            this.NickName = NickName?.Trim();
            this.Name = Name?.Trim();
            this.Sex = Sex?.Trim();
            this.Email = Email?.Trim();
            this.QQ = QQ?.Trim();
            this.MSN = MSN?.Trim();
            this.MobilePhone = MobilePhone?.Trim();
            this.Address = Address?.Trim();
            this.Note = Note?.Trim();
            this.School = School?.Trim();
            this.Grade = Grade?.Trim();
            this.Class = Class?.Trim();
            this.GenearchName = GenearchName?.Trim();
            this.GenearchTelephone = GenearchTelephone?.Trim();
            this.GenearchMobilephone = GenearchMobilephone?.Trim();
        }

        public override string ToString()
        {
            // Trimming here overwrites the object's own fields, not a copy.
            TrimAllFields();
            // Null or empty fields add nothing but their separator, so runs of spaces appear: with
            // Sex null and Email "a@b", the text reads "Tom(5)  a@b ..." before the collapse
            // below.
            string r = ToString_AccountName()
                + "(" + Account + ") "
                +Sex+" "
                + Email + " "
                + QQ + " "
                + MSN + " "
                + MobilePhone+" "
                + Address + " "
                + Note + " "+
                GenearchName+" "
                + GenearchTelephone+" "
                + GenearchMobilephone+" "
                + School+" "
                + Grade+" "
                + Class+" ";
            // Repeats until no double space remains, so a run of any length shrinks to one space;
            // the single trailing space from the last separator always stays.
            while (r.Contains("  "))
                r = r.Replace("  ", " ");
            return r;
        }

        public string ToString_AccountName_Note()
        {
            return ToString_AccountName() + "  " + Note;
        }

        /// <summary>
        /// Falls back in order Name, then NickName, then the account number; e.g. Name "" and
        /// NickName "li" gives "li", and both empty with Account 10001 gives "10001".
        /// </summary>
        public string ToString_AccountName()
        {
            if (!string.IsNullOrEmpty(this.Name))
                return this.Name;
            if (!string.IsNullOrEmpty(this.NickName))
                return this.NickName;
            return this.Account.ToString();
        }

        public string ToString_AccountName_IpPort()
        {
            // IPEndPoint must be set, because ToString is called on it directly.
            return this.ToString_AccountName() + "  " + IPEndPoint.ToString();
        }

        #region IMatchKeyword 成员

        /// <summary>
        /// Case-sensitive ordinal substring test over the account number and the text fields. The
        /// || chain stops at the first hit, so later fields are never touched, but any field
        /// reached while null throws. An empty keyword matches every account, since Contains("") is
        /// true.
        /// </summary>
        public bool MatchKeyword(string keyword)
        {
            if (
                this.Account.ToString().Contains(keyword)
                || this.NickName.Contains(keyword)
                || this.Name.Contains(keyword)
                || this.Sex.Contains(keyword)
                || this.Email.Contains(keyword)
                || this.QQ.Contains(keyword)
                || this.MSN.Contains(keyword)
                || this.MobilePhone.Contains(keyword)
                || this.Address.Contains(keyword)
                || this.Note.Contains(keyword)
                || this.GenearchName.Contains(keyword)
                || this.GenearchTelephone.Contains(keyword)
                || this.GenearchMobilephone.Contains(keyword)
                || this.School.Contains(keyword)
                || this.Grade.Contains(keyword)
                || this.Class.Contains(keyword))
                return true;
            return false;
        }

        /// <summary>
        /// Every keyword must match (AND), though each may match a different field; an empty array
        /// returns true.
        /// </summary>
        public bool MatchKeyword(string[] keywords)
        {
            foreach (string keyword in keywords)
            {
                if (!MatchKeyword(keyword))
                    return false;
            }
            return true;
        }

        #endregion
        #region INetworkPackageSupport Members

        /// <summary>
        /// Order and types here define the wire layout, so any field added or moved needs the same
        /// change in ReadFromNetworkPackage; OnlineStatus travels as its int value.
        /// </summary>
        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteLong(this.Account);
            package.WriteString(this.Password);
            package.WriteInt((int)this.OnlineStatus);
            package.WriteIPEndPoint(this.IPEndPoint);
            package.WriteString(this.NickName);
            package.WriteString(this.Name);
            package.WriteString(this.Sex);
            package.WriteDateTime(this.Birthday);
            package.WriteString(this.Email);
            package.WriteString(this.QQ);
            package.WriteString(this.MSN);
            package.WriteString(this.MobilePhone);
            package.WriteString(this.Address);
            package.WriteString(this.Note);
            package.WriteString(this.GenearchName);
            package.WriteString(this.GenearchTelephone);
            package.WriteString(this.GenearchMobilephone);
            package.WriteString(this.School);
            package.WriteString(this.Grade);
            package.WriteString(this.Class);
            package.WriteLongList(this.CoursesEstablished);
            package.WriteLongList(this.CoursePickedOut);
            package.WriteString(this.HeaderImageName);
        }

        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            // Reads in the exact order WriteToNetworkPackage writes; one mismatch shifts every
            // later field.
            this.Account = package.ReadLong();
            this.Password = package.ReadString();
            this.OnlineStatus = (OnlineStatus)package.ReadInt();
            this.IPEndPoint = package.ReadIPEndPoint();
            this.NickName = package.ReadString();
            this.Name = package.ReadString();
            this.Sex = package.ReadString();
            this.Birthday = package.ReadDateTime();
            this.Email = package.ReadString();
            this.QQ = package.ReadString();
            this.MSN = package.ReadString();
            this.MobilePhone = package.ReadString();
            this.Address = package.ReadString();
            this.Note = package.ReadString();
            this.GenearchName = package.ReadString();
            this.GenearchTelephone = package.ReadString();
            this.GenearchMobilephone = package.ReadString();
            this.School = package.ReadString();
            this.Grade = package.ReadString();
            this.Class = package.ReadString();
            this.CoursesEstablished = package.ReadLongList();
            this.CoursePickedOut = package.ReadLongList();
            this.HeaderImageName = package.ReadString();
        }

        #endregion
    }
}
