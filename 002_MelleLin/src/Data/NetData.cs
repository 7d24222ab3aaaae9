/*
 * Defines the Course and Classroom records that are sent between peers and matched against search
 * keywords. Each writes its fields to a NetworkPackage in a fixed order and reads them back in
 * that same order. Adding, removing or reordering a field must therefore be done in both methods
 * at once, or every later field is misread. Course uses typed ReadX/WriteX calls, while Classroom
 * mostly uses overloaded Read(out)/Write, with enums sent as ints. Keyword matching works on the
 * text each type builds in its ToString_ list method.
 */
namespace MelleLin.Data
{
    using System;
    using System.Collections.Generic;
    using MelleLin.Misc;

    /// <summary>
    /// One course, stored in the X_Course table by TCourse and sent over the network.
    /// </summary>
    [Serializable]
    public class Course : INetworkPackageSupport, IMatchKeyword
    {
        public long CourseID;
        public long CreatorID;
        public string Name;
        public CourseType CourseType;
        public long BigClassID;
        public long SmallClassID;
        public DateTime OpenTime;
        public int OpenLength;
        public int Price;
        public string Introduction;
        public long ClassroomId;
        public List<long> Teachers;
        public char State;
        public List<string> CousewareURLs;
        public int ClickCount;

        /// <summary>
        /// Sets only OpenTime, CourseType and ClassroomId; other fields keep their defaults, so
        /// Teachers and CousewareURLs start as null.
        /// </summary>
        public Course(long classroomID)
        {
            this.OpenTime = DateTime.Now;
            this.CourseType = CourseType.Unknown;
            this.ClassroomId = classroomID;
        }

        /// <summary>
        /// Case-sensitive substring test against ToString_CourseList.
        /// </summary>
        public bool MatchKeyword(string keyword)
        {
            return (this.ToString_CourseList().Contains(keyword));
        }

        /// <summary>
        /// Every keyword must appear in the text: the first miss returns false, and an empty array
        /// returns true.
        /// </summary>
        public bool MatchKeyword(string[] keywords)
        {
            string text = this.ToString_CourseList();
            foreach (string keyword in keywords)
            {
                if (!text.Contains(keyword))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Field order must match WriteToNetworkPackage exactly.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            this.CourseID = package.ReadLong();
            this.Name = package.ReadString();
            this.CreatorID = package.ReadLong();
            this.CourseType = (CourseType) package.ReadInt();
            this.BigClassID = package.ReadLong();
            this.SmallClassID = package.ReadLong();
            this.OpenTime = package.ReadDateTime();
            this.OpenLength = package.ReadInt();
            this.Price = package.ReadInt();
            this.Introduction = package.ReadString();
            this.ClassroomId = package.ReadLong();
            this.Teachers = package.ReadLongList();
            this.State = package.ReadChar();
            this.CousewareURLs = package.ReadStringList();
            this.ClickCount = package.ReadInt();
        }

        /// <summary>
        /// The open date in the current culture's month-day pattern ("m"), a space, then the name;
        /// this is the only text keyword search looks at.
        /// </summary>
        public string ToString_CourseList()
        {
            return (this.OpenTime.ToString("m") + " " + this.Name);
        }

        /// <summary>
        /// Course ID, two spaces, then the name.
        /// </summary>
        public string ToString_ManageCourse()
        {
            return (this.CourseID.ToString() + "  " + this.Name);
        }

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteLong(this.CourseID);
            package.WriteString(this.Name);
            package.WriteLong(this.CreatorID);
            package.WriteInt((int) this.CourseType);
            package.WriteLong(this.BigClassID);
            package.WriteLong(this.SmallClassID);
            package.WriteDateTime(this.OpenTime);
            package.WriteInt(this.OpenLength);
            package.WriteInt(this.Price);
            package.WriteString(this.Introduction);
            package.WriteLong(this.ClassroomId);
            package.WriteLongList(this.Teachers);
            package.WriteChar(this.State);
            package.WriteStringList(this.CousewareURLs);
            package.WriteInt(this.ClickCount);
        }
    }

    /// <summary>
    /// A classroom together with its current teachers, members and per-member state maps.
    /// </summary>
    [Serializable]
    public class Classroom : INetworkPackageSupport, IMatchKeyword
    {
        public long ClassroomId;
        public string ClassroomName;
        public long CatalogBigId;
        public long CatalogSmallId;
        public long Creator;
        public string Introduction;
        public string SuitableTargets;
        public ClassroomChargeType ChargesType;
        public float Costs;
        public string Textbooks;
        public int BookCosts;
        public DateTime StartDate;
        public DateTime EndDate;
        public string Tel;
        public string OnlineConsultation;
        public char State;
        public string TeachStudyState;
        public int SeatCount;
        public int SignUpCount;
        public long CourseID;
        public long InstitudeId;
        public string Province;
        public List<long> CurrentTeachers;
        public List<long> CurrentMembers;
        /// <summary>
        /// Integer states keyed by user ID; null unless set or read from a package.
        /// </summary>
        public Dictionary<long, int> CurrentMicStates;
        public Dictionary<long, int> CurrentAudioChannels;
        public Dictionary<long, int> CurrentCameraStates;
        public Dictionary<long, int> CurrentWhitebaordStates;

        /// <summary>
        /// Both dates start at the current time.
        /// </summary>
        public Classroom()
        {
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
        }

        /// <summary>
        /// True when any entry of Managers is in CurrentMembers; false if CurrentMembers is null or
        /// there are no managers.
        /// </summary>
        public bool HasManagerBeInClassroom()
        {
            foreach (long managerID in this.Managers)
            {
                if ((this.CurrentMembers != null) && this.CurrentMembers.Contains(managerID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The creator or any current teacher counts as a manager.
        /// </summary>
        public bool IsManagerOfClassroom(long userID)
        {
            return ((this.Creator == userID) || ((this.CurrentTeachers != null) && this.CurrentTeachers.Contains(userID)));
        }

        /// <summary>
        /// The list text is compared case-insensitively, but Province is compared case-sensitively
        /// and only when non-empty.
        /// </summary>
        public bool MatchKeyword(string keyword)
        {
            return (this.ToString_ClassroomList().ToLower().Contains(keyword.ToLower()) || (!string.IsNullOrEmpty(this.Province) && this.Province.Contains(keyword)));
        }

        /// <summary>
        /// Every keyword must match, each one independently by either test; an empty array returns
        /// true.
        /// </summary>
        public bool MatchKeyword(string[] keywords)
        {
            foreach (string keyword in keywords)
            {
                if (!this.MatchKeyword(keyword))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Order must mirror WriteToNetworkPackage; ChargesType and Costs use typed reads because
        /// they are written as int and float.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            package.Read(out this.ClassroomId);
            package.Read(out this.ClassroomName);
            package.Read(out this.CatalogBigId);
            package.Read(out this.CatalogSmallId);
            package.Read(out this.Creator);
            package.Read(out this.Introduction);
            package.Read(out this.SuitableTargets);
            this.ChargesType = (ClassroomChargeType) package.ReadInt();
            this.Costs = package.ReadFloat();
            package.Read(out this.Textbooks);
            package.Read(out this.BookCosts);
            package.Read(out this.StartDate);
            package.Read(out this.EndDate);
            package.Read(out this.Tel);
            package.Read(out this.OnlineConsultation);
            package.Read(out this.State);
            package.Read(out this.TeachStudyState);
            package.Read(out this.SeatCount);
            package.Read(out this.SignUpCount);
            package.Read(out this.CourseID);
            package.Read(out this.InstitudeId);
            package.Read(out this.Province);
            package.Read(out this.CurrentTeachers);
            package.Read(out this.CurrentMembers);
            package.Read(out this.CurrentMicStates);
            package.Read(out this.CurrentAudioChannels);
            package.Read(out this.CurrentCameraStates);
            package.Read(out this.CurrentWhitebaordStates);
        }

        /// <summary>
        /// Example: ID 12, province "P", name "Math", 3 current members and 40 seats give "12 P
        /// Math 3/40人". A null CurrentMembers counts as 0.
        /// </summary>
        public string ToString_ClassroomList()
        {
            return string.Format("{0} {1} {2} {3}/{4}人", new object[] { this.ClassroomId.ToString(), this.Province, this.ClassroomName, ((this.CurrentMembers == null) ? 0 : this.CurrentMembers.Count).ToString(), this.SeatCount.ToString() });
        }

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.Write(this.ClassroomId);
            package.Write(this.ClassroomName);
            package.Write(this.CatalogBigId);
            package.Write(this.CatalogSmallId);
            package.Write(this.Creator);
            package.Write(this.Introduction);
            package.Write(this.SuitableTargets);
            package.Write((int) this.ChargesType);
            package.WriteFloat(this.Costs);
            package.Write(this.Textbooks);
            package.Write(this.BookCosts);
            package.Write(this.StartDate);
            package.Write(this.EndDate);
            package.Write(this.Tel);
            package.Write(this.OnlineConsultation);
            package.Write(this.State);
            package.Write(this.TeachStudyState);
            package.Write(this.SeatCount);
            package.Write(this.SignUpCount);
            package.Write(this.CourseID);
            package.Write(this.InstitudeId);
            package.Write(this.Province);
            package.Write(this.CurrentTeachers);
            package.Write(this.CurrentMembers);
            package.Write(this.CurrentMicStates);
            package.Write(this.CurrentAudioChannels);
            package.Write(this.CurrentCameraStates);
            package.Write(this.CurrentWhitebaordStates);
        }

        /// <summary>
        /// Built fresh on each read from the creator (when above zero) followed by all current
        /// teachers, so a creator who is also a teacher appears twice.
        /// </summary>
        public List<long> Managers
        {
            get
            {
                List<long> list = new List<long>();
                if (this.Creator > 0L)
                {
                    list.Add(this.Creator);
                }
                if (this.CurrentTeachers != null)
                {
                    list.AddRange(this.CurrentTeachers);
                }
                return list;
            }
        }
    }
}
