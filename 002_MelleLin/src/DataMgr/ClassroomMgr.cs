/*
 * Keeps an in-memory registry of classrooms keyed by ClassroomId, along with the id of the
 * classroom being entered and the list of classrooms this client has joined. Lookups go through
 * Get, which returns null for unknown ids. Every other query is built on it, including the teacher
 * lookup through CourseMgr and the member-endpoint map through AccountMgr. Set adds or replaces
 * entries, and DestroyClassroom removes them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MelleLin.Net;

namespace MelleLin.DataMgr
{
    public static class ClassroomMgr
    {
        private static Dictionary<long, Data.Classroom> _classrooms = new Dictionary<long, Data.Classroom>();

        //当前正在进入的课堂id
        private static long _ClassroomCurrentIn;
        public static long ClassroomCurrentIn
        {
            get { return _ClassroomCurrentIn; }
            set { _ClassroomCurrentIn = value; }
        }

        public static Dictionary<long, Data.Classroom> GetAll()
        {
            // Returns a snapshot taken under the lock, so callers can enumerate or change the copy
            // without touching the registry.
            lock (_classrooms)
                return new Dictionary<long, Data.Classroom>(_classrooms);
        }

        public static void Set(Data.Classroom classroom)
        {
            // Adds a new classroom or replaces the one with the same id.
            _classrooms[classroom.ClassroomId] = classroom;
        }

        public static void Set(List<Data.Classroom> classrooms) 
        {
            // If the list holds the same id twice, the later classroom wins.
            foreach (Data.Classroom classroom in classrooms)
            {
                _classrooms[classroom.ClassroomId] = classroom;
            }
        }

        public static Data.Classroom Get(long classroomID) 
        {
            if (_classrooms.ContainsKey(classroomID))
                return _classrooms[classroomID];
            return null;
        }

        /// <summary>
        /// Returns the course's own Teachers list, not a copy. An unknown classroom or course gives
        /// a new empty list instead of null.
        /// </summary>
        public static List<long> GetCurrentTeachers(long classroomID) 
        {
            Data.Classroom classroom = Get(classroomID);
            if (classroom != null) 
            {
                Data.Course course = CourseMgr.Get(classroom.CourseID);
                if (course != null) 
                {
                    return course.Teachers;
                }
            }
            return new List<long>();
        }

        /// <summary>
        /// Unknown ids are skipped, so the result can be shorter than classroomIDs. Found
        /// classrooms keep the input order.
        /// </summary>
        public static List<Data.Classroom> Get(List<long> classroomIDs)
        {
            List<Data.Classroom> classrooms = new List<Data.Classroom>();
            for (int i = 0; i < classroomIDs.Count; i++) 
            {
                Data.Classroom classroom = Get(classroomIDs[i]);
                if (classroom != null)
                    classrooms.Add(classroom);
            }
            return classrooms;
        }

        public static bool Get(long classroomID, out Data.Classroom classroom)
        {
            Data.Classroom found = Get(classroomID);
            if (found == null)
            {
                classroom = null;
                return false;
            }
            classroom = found;
            return true;
        }

        public static void DestroyClassroom(long classroomID)
        {
            // Removing an id that is not present does nothing.
            _classrooms.Remove(classroomID);
        }

        public static void DestroyClassroom(List<long> classroomIDs)
        {
            foreach (long classroomID in classroomIDs)
                DestroyClassroom(classroomID);
        }

        public static Dictionary<long, IPEndPoint> GetMemberPeerNameExceptMyself(long classroomID) 
        {
            return GetMemberIPEndPoint(classroomID, AccountMgr.MyAccountId);
        }

        /// <summary>
        /// Maps every current member except accountExcepted to that member's endpoint. A member
        /// that AccountMgr cannot resolve is still listed, with a null endpoint, so callers must
        /// check values for null. An unknown classroom gives an empty dictionary. For example, with
        /// members 1, 2 and 3, accountExcepted 2, and no account info for 3, the result is {1:
        /// endpoint, 3: null}.
        /// </summary>
        public static Dictionary<long, IPEndPoint> GetMemberIPEndPoint(long classroomID, long accountExcepted) 
        {
            Dictionary<long, IPEndPoint> memberPeers = new Dictionary<long, IPEndPoint>();
            Data.Classroom classroom;
            if (Get(classroomID, out classroom))
            {
                List<long> members = classroom.CurrentMembers;
                foreach (long memberID in members)
                {
                    if (memberID != accountExcepted) 
                    {
                        Data.User user = AccountMgr.GetAccountInfo(memberID);
                        if (user != null)
                        {
                            memberPeers[memberID] = user.IPEndPoint;
                        }
                        else 
                        {
                            //user不在前端的数据管理器manager里面
                            memberPeers[memberID] = null;
                        }
                    }
                }
            }
            return memberPeers;
        }

        /// <summary>
        /// 我所进入的课堂
        /// </summary>
        private static List<long> _myClassroom = new List<long>();

        /// <summary>
        /// 我所进入的课堂列表
        /// </summary>
        public static List<long> MyClassrooms
        {
            // Returns the live list, so changes made by callers affect this manager's state.
            get { return _myClassroom; }
        }

        public static void MyClassroom_Add(long id)
        {
            // The Contains check keeps each id in the list at most once.
            if (!_myClassroom.Contains(id))
                _myClassroom.Add(id);
        }

        public static void MyClassroom_Remove(long id)
        {
            if (_myClassroom.Contains(id))
                _myClassroom.Remove(id);
        }
    }
}
