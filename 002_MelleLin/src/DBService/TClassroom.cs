/*
 * Maps Classroom objects to and from rows of the X_Classroom table. Each operation builds an
 * insert, select, update or delete builder, sets the table name, columns and WHERE conditions, and
 * then executes it with Run. Collection properties (teachers, members, and the per-user mic,
 * camera, whiteboard and audio-channel maps) are stored as strings written by ConvertEx.ToString.
 * ClassroomInfoFromDataRow parses them back with ToLongList or ToLong2Int, and every read path
 * goes through it. Joining and quitting a classroom are read-modify-write steps on the Members
 * string, keyed by ClassroomId, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.DBService
{
    public static class TClassroom
    {
        /// <summary>
        /// Every builder in this class targets this table, and the column constants below are the
        /// exact strings passed to the builders and used as DataRow indexers.
        /// </summary>
        public static readonly string TableName = "X_Classroom";

        /// <summary>
        /// ClassroomId is the key of every WHERE clause here, but Create and Modify never write it.
        /// </summary>
        public static readonly string c_ClassroomId = "ClassroomId";
        public static readonly string c_ClassroomName = "ClassroomName";
        public static readonly string c_CatalogBigId = "CatalogBigId";
        public static readonly string c_CatalogSmallId = "CatalogSmallId";
        public static readonly string c_Creator = "Creator";

        public static readonly string c_Introduction = "Introduction";
        public static readonly string c_SuitableTargets = "SuitableTargets";
        public static readonly string c_Teachers = "Teachers";
        public static readonly string c_ChargesType = "ChargesType";
        public static readonly string c_Costs = "Costs";

        public static readonly string c_Textbooks = "Textbooks";
        public static readonly string c_BookCosts = "BookCosts";
        public static readonly string c_StartDate = "StartDate";
        public static readonly string c_EndDate = "EndDate";
        public static readonly string c_Tel = "Tel";

        public static readonly string c_OnlineConsultation = "OnlineConsultation";
        public static readonly string c_State = "State";
        public static readonly string c_TeachStudyState = "TeachStudyState";
        public static readonly string c_SeatCount = "SeatCount";
        public static readonly string c_SignUpCount = "SignUpCount";

        public static readonly string c_CourseID = "CourseID";
        public static readonly string c_InstitudeId = "InstitudeId";
        public static readonly string c_Province = "Province";

        /// <summary>
        /// These five columns hold collections flattened into strings, so they must be written
        /// through ConvertEx.ToString and read back through the matching list or map parser.
        /// </summary>
        public static readonly string c_MicStates = "MicStates";
        public static readonly string c_CameraStates = "CameraStates";
        public static readonly string c_WhitebaordStates = "WhiteboardStates";
        public static readonly string c_AudioChannels = "AudioChannels";
        public static readonly string c_Members = "Members";

        /// <summary>
        /// Inserts one row from info and returns whatever the insert builder's Run yields.
        /// ClassroomId is not supplied. The collection properties are serialized to strings, and
        /// ChargesType is stored as its integer value.
        /// </summary>
        public static long Create(Classroom info)
        {
            InsertStringBuilder sb = new InsertStringBuilder();
            sb.TableName = TableName;
            sb.VALUE_ADD(c_ClassroomName, info.ClassroomName);
            sb.VALUE_ADD(c_CatalogBigId, info.CatalogBigId);
            sb.VALUE_ADD(c_CatalogSmallId, info.CatalogSmallId);
            sb.VALUE_ADD(c_Creator, info.Creator);

            sb.VALUE_ADD(c_Introduction, info.Introduction);
            sb.VALUE_ADD(c_SuitableTargets, info.SuitableTargets);
            sb.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.CurrentTeachers));
            // The enum is stored as an int, and ClassroomInfoFromDataRow casts it back with
            // (ClassroomChargeType), so enum member values must stay stable.
            sb.VALUE_ADD(c_ChargesType, (int)info.ChargesType);
            sb.VALUE_ADD(c_Costs, info.Costs);

            sb.VALUE_ADD(c_Textbooks, info.Textbooks);
            sb.VALUE_ADD(c_BookCosts, info.BookCosts);
            sb.VALUE_ADD(c_StartDate, info.StartDate);
            sb.VALUE_ADD(c_EndDate, info.EndDate);
            sb.VALUE_ADD(c_Tel, info.Tel);

            sb.VALUE_ADD(c_OnlineConsultation, info.OnlineConsultation);
            sb.VALUE_ADD(c_State, info.State);
            sb.VALUE_ADD(c_TeachStudyState, info.TeachStudyState);
            sb.VALUE_ADD(c_SeatCount, info.SeatCount);
            sb.VALUE_ADD(c_SignUpCount, info.SignUpCount);

            sb.VALUE_ADD(c_CourseID, info.CourseID);
            sb.VALUE_ADD(c_InstitudeId, info.InstitudeId);
            sb.VALUE_ADD(c_Province, info.Province);

            sb.VALUE_ADD(c_MicStates, ConvertEx.ToString(info.CurrentMicStates));
            sb.VALUE_ADD(c_CameraStates, ConvertEx.ToString(info.CurrentCameraStates));
            sb.VALUE_ADD(c_WhitebaordStates, ConvertEx.ToString(info.CurrentWhitebaordStates));
            sb.VALUE_ADD(c_AudioChannels, ConvertEx.ToString(info.CurrentAudioChannels));
            sb.VALUE_ADD(c_Members, ConvertEx.ToString(info.CurrentMembers));

            return sb.Run();
        }

        /// <summary>
        /// Issues one DELETE per id with its own builder and ignores each Run result. It returns
        /// true in every case, including for an empty list, which performs no deletes.
        /// </summary>
        public static bool Destroy(List<long> classroomIDs)
        {
            foreach (long id in classroomIDs)
            {
                DeleteStringBuilder sb = new DeleteStringBuilder();
                sb.TableName = TableName;
                sb.WHERE_ADD(c_ClassroomId, id);
                sb.Run();
            }

            return true;
        }
        /// <summary>
        /// Adds userID to the classroom's Members list and writes the list back. It returns false
        /// when no row has that ClassroomId, and otherwise true only if the update reports exactly
        /// one affected row.
        /// </summary>
        public static bool UserEnterClassroom(long userID, long classroomID)
        {
            SelectStringBuilder s_sb = new SelectStringBuilder();
            s_sb.TableName = TableName;
            s_sb.SELECT_ADD(c_Members);
            s_sb.WHERE_ADD(c_ClassroomId, classroomID);
            DataTable dt = s_sb.Run();
            if (dt.Rows.Count > 0)
            {
                string members = dt.Rows[0][c_Members] as string;
                List<long> memberIDList = members.ToLongList();
                // The Contains check keeps Members free of duplicates. A repeated join rewrites
                // the same list, for example members 5,7 joined by 7 stay 5,7.
                if (!memberIDList.Contains(userID))
                    memberIDList.Add(userID);
                members = ConvertEx.ToString(memberIDList);
                UpdateStringBuilder sb = new UpdateStringBuilder();
                sb.TableName = TableName;
                sb.VALUE_ADD(c_Members, members);
                sb.WHERE_ADD(c_ClassroomId, classroomID);

                return sb.Run() == 1;
            }

            return false;
        }
        /// <summary>
        /// Removes userID from Members and writes the list back, even when the user was not a
        /// member and the list is unchanged. The return rule is the same as in UserEnterClassroom.
        /// </summary>
        public static bool UserQuitClassroom(long userID, long classroomID)
        {
            SelectStringBuilder s_sb = new SelectStringBuilder();
            s_sb.TableName = TableName;
            s_sb.SELECT_ADD(c_Members);
            s_sb.WHERE_ADD(c_ClassroomId, classroomID);
            DataTable dt = s_sb.Run();
            if (dt.Rows.Count > 0)
            {
                string members = dt.Rows[0][c_Members] as string;
                List<long> memberIDList = members.ToLongList();
                // List.Remove drops only the first matching entry and does nothing when userID is
                // absent.
                memberIDList.Remove(userID);

                members = ConvertEx.ToString(memberIDList);
                UpdateStringBuilder sb = new UpdateStringBuilder();
                sb.TableName = TableName;
                sb.VALUE_ADD(c_Members, members);
                sb.WHERE_ADD(c_ClassroomId, classroomID);

                return sb.Run() == 1;
            }

            return false;
        }

        /// <summary>
        /// Updates the row whose ClassroomId equals info.ClassroomId. With no columnsToAffect,
        /// every column listed below is written; otherwise only the named ones are. For example,
        /// Modify(info, TClassroom.c_State) sets just State. Names are matched by exact,
        /// case-sensitive string equality, so callers should pass these constants. Creator and
        /// ClassroomId are never written.
        /// </summary>
        public static bool Modify(Classroom info, params string[] columnsToAffect)
        {
            UpdateStringBuilder sb = new UpdateStringBuilder();
            sb.TableName = TableName;

            List<string> cols = new List<string>(columnsToAffect);
            if (cols.Count == 0 || cols.Contains(c_ClassroomName))
                sb.VALUE_ADD(c_ClassroomName, info.ClassroomName);
            if (cols.Count == 0 || cols.Contains(c_CatalogBigId))
                sb.VALUE_ADD(c_CatalogBigId, info.CatalogBigId);
            if (cols.Count == 0 || cols.Contains(c_CatalogSmallId))
                sb.VALUE_ADD(c_CatalogSmallId, info.CatalogSmallId);

            if (cols.Count == 0 || cols.Contains(c_Introduction))
                sb.VALUE_ADD(c_Introduction, info.Introduction);
            if (cols.Count == 0 || cols.Contains(c_SuitableTargets))
                sb.VALUE_ADD(c_SuitableTargets, info.SuitableTargets);
            if (cols.Count == 0 || cols.Contains(c_Teachers))
                sb.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.CurrentTeachers));
            if (cols.Count == 0 || cols.Contains(c_ChargesType))
                sb.VALUE_ADD(c_ChargesType, (int)info.ChargesType);
            if (cols.Count == 0 || cols.Contains(c_Costs))
                sb.VALUE_ADD(c_Costs, info.Costs);

            if (cols.Count == 0 || cols.Contains(c_Textbooks))
                sb.VALUE_ADD(c_Textbooks, info.Textbooks);
            if (cols.Count == 0 || cols.Contains(c_BookCosts))
                sb.VALUE_ADD(c_BookCosts, info.BookCosts);
            if (cols.Count == 0 || cols.Contains(c_StartDate))
                sb.VALUE_ADD(c_StartDate, info.StartDate);
            if (cols.Count == 0 || cols.Contains(c_EndDate))
                sb.VALUE_ADD(c_EndDate, info.EndDate);
            if (cols.Count == 0 || cols.Contains(c_Tel))
                sb.VALUE_ADD(c_Tel, info.Tel);

            if (cols.Count == 0 || cols.Contains(c_OnlineConsultation))
                sb.VALUE_ADD(c_OnlineConsultation, info.OnlineConsultation);
            if (cols.Count == 0 || cols.Contains(c_State))
                sb.VALUE_ADD(c_State, info.State);
            if (cols.Count == 0 || cols.Contains(c_TeachStudyState))
                sb.VALUE_ADD(c_TeachStudyState, info.TeachStudyState);
            if (cols.Count == 0 || cols.Contains(c_SeatCount))
                sb.VALUE_ADD(c_SeatCount, info.SeatCount);
            if (cols.Count == 0 || cols.Contains(c_SignUpCount))
                sb.VALUE_ADD(c_SignUpCount, info.SignUpCount);

            if (cols.Count == 0 || cols.Contains(c_CourseID))
                sb.VALUE_ADD(c_CourseID, info.CourseID);
            if (cols.Count == 0 || cols.Contains(c_InstitudeId))
                sb.VALUE_ADD(c_InstitudeId, info.InstitudeId);
            if (cols.Count == 0 || cols.Contains(c_Province))
                sb.VALUE_ADD(c_Province, info.Province);

            if (cols.Count == 0 || cols.Contains(c_MicStates))
                sb.VALUE_ADD(c_MicStates, ConvertEx.ToString(info.CurrentMicStates));
            if (cols.Count == 0 || cols.Contains(c_CameraStates))
                sb.VALUE_ADD(c_CameraStates, ConvertEx.ToString(info.CurrentCameraStates));
            if (cols.Count == 0 || cols.Contains(c_WhitebaordStates))
                sb.VALUE_ADD(c_WhitebaordStates, ConvertEx.ToString(info.CurrentWhitebaordStates));
            if (cols.Count == 0 || cols.Contains(c_AudioChannels))
                sb.VALUE_ADD(c_AudioChannels, ConvertEx.ToString(info.CurrentAudioChannels));
            if (cols.Count == 0 || cols.Contains(c_Members))
                sb.VALUE_ADD(c_Members, ConvertEx.ToString(info.CurrentMembers));

            // The WHERE clause comes from info.ClassroomId, so info must carry the id of an
            // existing row, or nothing is updated and the method returns false.
            sb.WHERE_ADD(c_ClassroomId, info.ClassroomId);

            // Returns true when at least one row was affected.
            return sb.Run() > 0;
        }

        /// <summary>
        /// Replaces both the mic-state and audio-channel maps wholesale in a single update. Callers
        /// must pass the complete new maps, not just the changed entries.
        /// </summary>
        public static bool ModifyMicStateAndAudioChannelInfo(long classroomID, Dictionary<long, int> newMicStateInfo, Dictionary<long, int> newAudioChannelInfo)
        {
            UpdateStringBuilder sb = new UpdateStringBuilder();
            sb.TableName = TableName;
            sb.VALUE_ADD(c_MicStates, ConvertEx.ToString(newMicStateInfo));
            sb.VALUE_ADD(c_AudioChannels, ConvertEx.ToString(newAudioChannelInfo));
            sb.WHERE_ADD(c_ClassroomId, classroomID);

            return sb.Run() > 0;
        }

        /// <summary>
        /// Blanks the teacher, member and all four per-user state columns. Unlike the other
        /// updates, it adds no WHERE condition, and it discards the Run result. The empty strings
        /// are later parsed by ToLongList and ToLong2Int on read.
        /// </summary>
        public static void ClearAllClassroomAccountMembers()
        {
            UpdateStringBuilder sb = new UpdateStringBuilder();
            sb.TableName = TableName;
            sb.VALUE_ADD(c_Teachers, "");
            sb.VALUE_ADD(c_Members, "");
            sb.VALUE_ADD(c_MicStates, "");
            sb.VALUE_ADD(c_AudioChannels, "");
            sb.VALUE_ADD(c_CameraStates, "");
            sb.VALUE_ADD(c_WhitebaordStates, "");
            sb.Run();
        }

        /// <summary>
        /// Overwrites the whole camera-state map for one classroom and returns true if any row
        /// changed.
        /// </summary>
        public static bool ModifyCameraStateInfo(long classroomID, Dictionary<long, int> newCameraStateInfo)
        {
            UpdateStringBuilder sb = new UpdateStringBuilder();
            sb.TableName = TableName;
            sb.VALUE_ADD(c_CameraStates, ConvertEx.ToString(newCameraStateInfo));
            sb.WHERE_ADD(c_ClassroomId, classroomID);

            return sb.Run() > 0;
        }

        /// <summary>
        /// Selects all columns for one id and maps the first returned row. It returns null when no
        /// row matches.
        /// </summary>
        public static Classroom Get(long classroomID)
        {
            SelectStringBuilder sb = new SelectStringBuilder();
            sb.TableName = TableName;
            sb.SELECT_ADD("*");
            sb.WHERE_ADD(c_ClassroomId, classroomID);

            DataTable dt = sb.Run();
            if (dt.Rows.Count > 0)
            {
                return ClassroomInfoFromDataRow(dt.Rows[0]);
            }

            return null;
        }
        /// <summary>
        /// Builds a Classroom from one row, which every read method relies on. Columns that are
        /// DBNull fall back to defaults: 0L where a default is passed, 0 for Costs, DateTime.Now
        /// for the dates, and the empty string where Convert.ToString meets DBNull.
        /// </summary>
        private static Classroom ClassroomInfoFromDataRow(DataRow r)
        {
            Classroom info = new Classroom();
            info.ClassroomId = ConvertEx.ToLong(r[c_ClassroomId], 0L);
            info.ClassroomName = Convert.ToString(r[c_ClassroomName]);
            info.CatalogBigId = ConvertEx.ToLong(r[c_CatalogBigId], 0L);
            info.CatalogSmallId = ConvertEx.ToLong(r[c_CatalogSmallId]);
            info.Creator = ConvertEx.ToLong(r[c_Creator], 0L);
            info.Introduction = Convert.ToString(r[c_Introduction]);
            info.SuitableTargets = Convert.ToString(r[c_SuitableTargets]);
            info.CurrentTeachers = ConvertEx.ToLongList(Convert.ToString(r[c_Teachers]));
            info.ChargesType = (ClassroomChargeType)ConvertEx.ToInt(r[c_ChargesType]);
            // Costs is checked for DBNull explicitly because Convert.ToSingle would throw on
            // DBNull rather than return zero.
            info.Costs = r[c_Costs] is DBNull ? 0 : Convert.ToSingle(r[c_Costs]);
            info.Textbooks = Convert.ToString(r[c_Textbooks]);
            info.BookCosts = ConvertEx.ToInt(r[c_BookCosts]);

            // A missing start or end date becomes the current time at the moment of reading, so
            // two reads of the same row can yield different dates.
            info.StartDate = ConvertEx.ToDateTime(r[c_StartDate], DateTime.Now);
            info.EndDate = ConvertEx.ToDateTime(r[c_EndDate], DateTime.Now);
            info.Tel = Convert.ToString(r[c_Tel]);
            info.OnlineConsultation = Convert.ToString(r[c_OnlineConsultation]);
            info.State = ConvertEx.ToChar(r[c_State]);
            info.TeachStudyState = Convert.ToString(r[c_TeachStudyState]);
            info.SeatCount = ConvertEx.ToInt(r[c_SeatCount]);
            info.SignUpCount = ConvertEx.ToInt(r[c_SignUpCount]);

            info.CourseID = ConvertEx.ToLong(r[c_CourseID]);
            info.InstitudeId = ConvertEx.ToLong(r[c_InstitudeId]);
            info.Province = Convert.ToString(r[c_Province]);

            // The state columns are parsed as long-to-int maps keyed by user id, matching the
            // Dictionary<long, int> arguments written by the Modify... methods.
            info.CurrentMicStates = Convert.ToString(r[c_MicStates]).ToLong2Int();
            info.CurrentCameraStates = Convert.ToString(r[c_CameraStates]).ToLong2Int();
            info.CurrentWhitebaordStates = Convert.ToString(r[c_WhitebaordStates]).ToLong2Int();
            info.CurrentAudioChannels = Convert.ToString(r[c_AudioChannels]).ToLong2Int();
            info.CurrentMembers = Convert.ToString(r[c_Members]).ToLongList();

            return info;
        }
        /// <summary>
        /// Runs one query per id, in list order, and silently skips ids with no row. For example,
        /// ids 3,9,4 where 9 is missing give classrooms 3 and 4.
        /// </summary>
        public static List<Classroom> Get(List<long> classroomIDs)
        {
            List<Classroom> list = new List<Classroom>();
            for (int i = 0; i < classroomIDs.Count; i++)
            {
                Classroom info = Get(classroomIDs[i]);
                if (info != null)
                    list.Add(info);
            }

            return list;
        }
        /// <summary>
        /// Loads every classroom of one institude keyed by ClassroomId. The indexer assignment
        /// means a repeated id keeps the last row read.
        /// </summary>
        public static Dictionary<long, Classroom> GetByInstitude(long institudeID)
        {
            Dictionary<long, Classroom> rst = new Dictionary<long, Classroom>();

            SelectStringBuilder sb = new SelectStringBuilder();
            sb.TableName = TableName;
            sb.SELECT_ADD("*");
            sb.WHERE_ADD(c_InstitudeId, institudeID);

            DataTable dt = sb.Run();
            foreach (DataRow r in dt.Rows)
            {
                Classroom info = ClassroomInfoFromDataRow(r);
                if (info != null)
                    rst[info.ClassroomId] = info;
            }

            return rst;
        }
        /// <summary>
        /// Loads the whole table keyed by ClassroomId. Dictionary.Add throws ArgumentException if
        /// two rows share an id.
        /// </summary>
        public static Dictionary<long, Classroom> GetAll()
        {
            Dictionary<long, Classroom> rst = new Dictionary<long, Classroom>();

            SelectStringBuilder sb = new SelectStringBuilder();
            sb.TableName = TableName;
            sb.SELECT_ADD("*");

            DataTable dt = sb.Run();
            foreach (DataRow r in dt.Rows)
            {
                Classroom info = ClassroomInfoFromDataRow(r);
                if (info != null)
                    rst.Add(info.ClassroomId, info);
            }

            return rst;
        }

    }
}
