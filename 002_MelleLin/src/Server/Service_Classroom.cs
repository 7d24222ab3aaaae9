/*
 * Server-side handler for classroom, class membership and course messages. OnNetMsg routes each
 * request to a handler that updates the T* data tables and sends replies through the Network
 * singleton. It also keeps a per-classroom cache of member endpoints: entering, quitting and
 * modifying a classroom rebuild an entry, and destroying a classroom drops it. Audio and video
 * from one member are relayed to the others using that cache. Replies generally go to the
 * request's sender endpoint; quit results go to the endpoint looked up for the account, and
 * several handlers also push refreshed classroom data to other clients.
 */
using System;
using System.Collections.Generic;
using MelleLin.Msgs;
using MelleLin.Data;
using MelleLin.Net;
using System.Net;
using MelleLin.DBService;
using MelleLin.Misc;

namespace MelleLin.Server
{
    class Service_Classroom : ServiceBase
    {
        /// <summary>
        /// Besides base cleanup, clears the classroom member records held in TClassroom.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            TClassroom.ClearAllClassroomAccountMembers();
        }

        /// <summary>
        /// Result message names and any unknown name fall through to the empty default, so they are
        /// ignored here.
        /// </summary>
        protected override void OnNetMsg(Network net, Msg msg)
        {
            switch (msg.MsgName)
            {
                case MsgName.Classroom_Search:
                    OnMsg_SearchClassroom(msg);
                    break;
                case MsgName.Classroom_Create:
                    OnMsg_CreateClassroom(msg);
                    break;
                case MsgName.Classroom_Modify:
                    OnMsg_ModifyClassroom(msg);
                    break;
                case MsgName.Classroom_Destroy:
                    OnMsg_DestroyClassroom(msg);
                    break;
                case MsgName.Classroom_EnterClassroom:
                    OnMsg_EnterClassroom(msg);
                    break;
                case MsgName.Classroom_QuitClassroom:
                    OnMsg_QuitClassroom(msg);
                    break;
                case MsgName.Classroom_GetClassroomListOfMyInstitude:
                    OnMsg_GetClassroomListOfMyInstitude(msg);
                    break;
                case MsgName.Classroom_GetClassroom:
                    OnMsg_GetClassroom(msg);
                    break;
                case MsgName.Classroom_Audio:
                    OnMsg_Audio(msg);
                    break;
                case MsgName.Classroom_Video:
                    OnMsg_Video(msg);
                    break;
                case MsgName.Class_JoinOrQuit:
                    OnMsg_ClassJoinOrQuit(msg);
                    break;
                case MsgName.Course_GetCourseTable:
                    OnMsg_GetCourseTable(msg);
                    break;
                case MsgName.Course_RemoveCourse:
                    OnMsg_RemoveCourse(msg);
                    break;
                case MsgName.Course_CreateOrModify:
                    OnMsg_CreateCourseOrModify(msg);
                    break;
                case MsgName.Classroom_CreateResult:
                case MsgName.Classroom_ModifyResult:
                case MsgName.Classroom_DestroyResult:
                case MsgName.Classroom_SearchResult:
                case MsgName.Classroom_EnterClassroomResult:
                case MsgName.Classroom_GetClassroomListOfMyInstitudeResult:
                case MsgName.Classroom_GetClassroomResult:
                case MsgName.Course_CreateOrModifyResult:
                case MsgName.Course_RemoveCourseResult:
                default:
                    break;
            }
        }

        /// <summary>
        /// Classroom id to the endpoints of its current members, used only to relay audio and
        /// video. An id missing here means relayed media is dropped.
        /// </summary>
        Dictionary<long/*班级ID*/, List<IPEndPoint>/*班级人员Peer*/> _classroomCurrentMemberPeers = new Dictionary<long, List<IPEndPoint>>();

        void OnMsg_ClassJoinOrQuit(Msg msg)
        {
            MClass_JoinOrQuit m = msg as MClass_JoinOrQuit;
            // JoinOrQuit true adds the user to the class, false removes them. The request is
            // echoed back to the sender with an empty text field.
            if (m.JoinOrQuit)
                TClass.AddMember(m.ClassroomID, m.UserID);
            else
                TClass.RemoveMember(m.ClassroomID, m.UserID);

            Network.GetSingleton().Send(new MClass_JoinOrQuit(m.UserID, m.ClassroomID, m.JoinOrQuit, "", m.IPPortFrom));
        }

        private void OnMsg_GetCourseTable(Msg msg)
        {
            MCourse_GetCourseTable m = msg as MCourse_GetCourseTable;
            CourseTable ct = new CourseTable();
            ct.Items.AddRange(TCourse.GetCourseTableOfClassroom(m.ClassroomID));
            Network.GetSingleton().Send(new MCourse_GetCourseTableResult(ct, m.IPPortFrom));
        }

        private void OnMsg_RemoveCourse(Msg msg)
        {
            MCourse_RemoveCourse m = msg as MCourse_RemoveCourse;
            TCourse.DestroyCourses(m.CourseIDs);
            Network.GetSingleton().Send(new MCourse_RemoveCourseResult(m.CourseIDs, m.IPPortFrom));
        }

        private void OnMsg_CreateCourseOrModify(Msg msg)
        {
            MCourse_CreateOrModify m = msg as MCourse_CreateOrModify;
            // A CourseID of 0 marks a new course. The id returned by AddCourse is written into the
            // course, so the reply carries the stored id.
            if (m.Course.CourseID == 0)//create
            {
                m.Course.CourseID = TCourse.AddCourse(m.Course);
            }
            else//modify
            {
                TCourse.ModifyCourse(m.Course);
            }
            Network.GetSingleton().Send(new MCourse_CreateOrModifyResult(m.Course, m.IPPortFrom));
        }

        void OnMsg_SearchClassroom(Msg msg)
        {
            MClassroom_Search m = msg as MClassroom_Search;

            // Sends one result message per matching classroom, so three matches produce three
            // replies and no match produces none.
            List<Classroom> all = new List<Classroom>(TClassroom.GetAll().Values);
            for (int i = 0; i < all.Count; i++)
            {
                if (!all[i].MatchKeyword(m.Keywords.ToArray()))
                    continue;
                List<Classroom> temp = new List<Classroom>();
                temp.Add(all[i]);
                Network.GetSingleton().Send(new MClassroom_SearchResult(m.Keywords, temp, m.IPPortFrom));
            }
        }

        void OnMsg_CreateClassroom(Msg msg)
        {
            MClassroom_Create m = msg as MClassroom_Create;

            //查询账户和机构信息
            User u = TUser.GetUserInfo(m.IPPortFrom);
            // A sender with no known user record gets no reply.
            if (u == null) return;
            List<Institude> ins = TInstitude.GetByCreator(u.Account);

            //没有机构就创建一个个人的
            if (ins.Count <= 0)
            {
                Institude personal = new Institude();
                personal.InstitudeName = u.ToString_AccountName() + "的学院";
                personal.Creator = u.Account;
                personal.InstitudeId = TInstitude.Create(personal);
            }

            //以第一个机构作为缺省机构
            ins = TInstitude.GetByCreator(u.Account);
            // The default institution is used only when the request left InstitudeId at zero or
            // below.
            if (m.Classroom.InstitudeId <= 0 && ins.Count > 0)
                m.Classroom.InstitudeId = ins[0].InstitudeId;

            m.Classroom.ClassroomId = TClassroom.Create(m.Classroom);
            Network.GetSingleton().Send(new MClassroom_CreateResult(m.Classroom, msg.IPPortFrom, null));
        }

        void OnMsg_ModifyClassroom(Msg msg)
        {
            MClassroom_Modify m = msg as MClassroom_Modify;
            if (TClassroom.Modify(m.Classroom))
            {
                Network.GetSingleton().Send(new MClassroom_ModifyResult(m.Classroom, null, m.IPPortFrom));

                // Rebuilds the relay cache from the modified classroom's current members.
                _classroomCurrentMemberPeers[m.Classroom.ClassroomId] = TUser.GetIPEndPointList(m.Classroom.CurrentMembers);

                //刷新班级当前人员
                List<Classroom> list = new List<Classroom>();
                list.Add(m.Classroom);

                // The updated classroom is pushed to every online account, not only to its
                // members.
                List<IPEndPoint> onlinePeers = TUser.GetOnlineAccountIPEndPoint();
                foreach (IPEndPoint ip in onlinePeers)
                    Network.GetSingleton().Send(new MClassroom_GetClassroomResult(list, ip));
            }
            else
            {
                Network.GetSingleton().Send(new MClassroom_ModifyResult(m.Classroom, "失败", m.IPPortFrom));
            }
        }

        void OnMsg_DestroyClassroom(Msg msg)
        {
            MClassroom_Destroy m = msg as MClassroom_Destroy;

            //只有登录的创建者(或其机构的创建者)能删除
            User u = TUser.GetUserInfo(m.IPPortFrom);
            if (u == null) return;
            List<Institude> ins = TInstitude.GetByCreator(u.Account);
            // Removes the ids the sender may not delete: the classroom exists, and the sender is
            // neither its creator nor the creator of its institution. Ids with no stored classroom
            // stay in the list. The reply lists only the ids that were kept.
            m.ClassroomIDs.RemoveAll(delegate(long id)
            {
                Classroom c = TClassroom.Get(id);
                return c != null && c.Creator != u.Account && !ins.Exists(delegate(Institude i) { return i.InstitudeId == c.InstitudeId; });
            });

            // Courses of the remaining classrooms are destroyed along with the classrooms, and
            // their relay entries are removed.
            TCourse.DestroyCoursesOfClassroom(m.ClassroomIDs);
            TClassroom.Destroy(m.ClassroomIDs);
            foreach (long classroomID in m.ClassroomIDs)
                _classroomCurrentMemberPeers.Remove(classroomID);
            Network.GetSingleton().Send(new MClassroom_DestroyResult(m.ClassroomIDs, m.IPPortFrom));
        }

        void OnMsg_EnterClassroom(Msg msg)
        {
            MClassroom_EnterClassroom m = msg as MClassroom_EnterClassroom;
            // When entry fails, nothing is sent back.
            if (TClassroom.UserEnterClassroom(m.Account, m.ClassroomID))
            {
                Classroom classroom= TClassroom.Get(m.ClassroomID);

                _classroomCurrentMemberPeers[classroom.ClassroomId] =TUser.GetIPEndPointList(classroom.CurrentMembers);

                //刷新班级当前人员
                foreach (long accountId in classroom.CurrentMembers)
                {
                    // Other members receive the refreshed classroom; the entrant instead gets
                    // EnterClassroomResult below.
                    if (accountId != m.Account)
                    {
                        List<Classroom> list = new List<Classroom>();
                        list.Add(classroom);
                        Network.GetSingleton().Send(new MClassroom_GetClassroomResult(list, TUser.GetIPEndPoint(accountId)));
                    }
                }

                Network.GetSingleton().Send(new MClassroom_EnterClassroomResult(classroom, null, m.IPPortFrom));
            }
        }

        void OnMsg_QuitClassroom(Msg msg)
        {
            MClassroom_QuitClassroom m = msg as MClassroom_QuitClassroom;
            // The result goes to the endpoint stored for the account, which can differ from the
            // request's sender endpoint.
            IPEndPoint ipP = TUser.GetIPEndPoint(m.Account);

            MClassroom_QuitClassroomResult res;
            if (TClassroom.UserQuitClassroom(m.Account, m.ClassroomID))
            {
                res = new MClassroom_QuitClassroomResult(m.ClassroomID, null, ipP);

                //刷新班级当前人员
                Classroom classroom = TClassroom.Get(m.ClassroomID);

                // If the classroom can no longer be found, the relay cache and the members are not
                // refreshed, but the result is still sent.
                if (classroom != null)
                {
                    _classroomCurrentMemberPeers[classroom.ClassroomId] = TUser.GetIPEndPointList(classroom.CurrentMembers);

                    foreach (long accountId in classroom.CurrentMembers)
                    {
                        List<Classroom> list = new List<Classroom>();
                        list.Add(classroom);
                        Network.GetSingleton().Send(new MClassroom_GetClassroomResult(list, TUser.GetIPEndPoint(accountId)));
                    }
                }
            }
            else
            {
                res = new MClassroom_QuitClassroomResult(m.ClassroomID, "失败", ipP);
            }

            Network.GetSingleton().Send(res);
        }

        void OnMsg_GetClassroomListOfMyInstitude(Msg msg)
        {
            User u =TUser.GetUserInfo(msg.IPPortFrom);
            if (u == null) return;

            // Collects classrooms of institutions the user created plus classes the user joined,
            // keyed by id so each appears once. Entries from the user's own institutions are added
            // first and are not overwritten.
            Dictionary<long, Classroom> result = new Dictionary<long, Classroom>();
            foreach(Institude ins in TInstitude.GetByCreator(u.Account))
            {
                foreach (KeyValuePair<long,Classroom> c in TClassroom.GetByInstitude(ins.InstitudeId))
                    result[c.Key] = c.Value;
            }
            foreach (Classroom c in TClassroom.Get(TClass.GetClassesThatUserHasJoined(u.Account)))
                if (!result.ContainsKey(c.ClassroomId))
                    result[c.ClassroomId] = c;

            Dictionary<long, Classroom>.Enumerator etr = result.GetEnumerator();

            while (etr.MoveNext())
            {
                Dictionary<long, Classroom> temp = new Dictionary<long, Classroom>();
                temp.Add(etr.Current.Key, etr.Current.Value);

                // Groups the classrooms into messages of up to five: the current one plus up to
                // four more. For example, 12 classrooms are sent as 5, 5 and 2. An empty result
                // sends nothing.
                for (int i = 0; i < 4; i++ )
                {
                    if (etr.MoveNext())
                        temp.Add(etr.Current.Key, etr.Current.Value);
                    else
                        break;
                }
                Network.GetSingleton().Send(new MClassroom_GetClassroomListOfMyInstitudeResult(temp, msg.IPPortFrom));
            }

        }

        void OnMsg_GetClassroom(Msg msg)
        {
            MClassroom_GetClassroom m = msg as MClassroom_GetClassroom;

            List<Classroom> cls = new List<Classroom>();
            // Ids with no stored classroom are skipped; one reply is always sent, possibly with an
            // empty list.
            foreach (long id in m.ClassroomIDs)
            {
                Classroom c = TClassroom.Get(id);
                if (c != null) cls.Add(c);
            }
            Network.GetSingleton().Send(new MClassroom_GetClassroomResult(cls, m.IPPortFrom));
        }

        void OnMsg_Audio(Msg msg)
        {
            MClassroom_Audio m = msg as MClassroom_Audio;
            // Audio is forwarded only for classrooms that have a cache entry. Each cached peer
            // except the sender's own endpoint gets its own copy.
            if (_classroomCurrentMemberPeers.ContainsKey(m.ClassroomID))
            {
                foreach (IPEndPoint ipp in _classroomCurrentMemberPeers[m.ClassroomID])
                {
                    if (!ipp.Equals(m.IPPortFrom))
                    {
                        Network.GetSingleton().Send(new MClassroom_Audio(m.ClassroomID, m.AccountFrom, m.AudioData, ipp));
                    }
                }
            }
        }

        void OnMsg_Video(Msg msg)
        {
            MClassroom_Video m = msg as MClassroom_Video;
            // Same relay rule as audio: only cached classrooms, every peer except the sender.
            if (_classroomCurrentMemberPeers.ContainsKey(m.ClassroomID))
            {
                foreach (IPEndPoint ipp in _classroomCurrentMemberPeers[m.ClassroomID])
                    if (!ipp.Equals(m.IPPortFrom))
                        Network.GetSingleton().Send(new MClassroom_Video(m.ClassroomID, m.AccountFrom, m.VideoData, ipp));
            }
        }
    }
}
