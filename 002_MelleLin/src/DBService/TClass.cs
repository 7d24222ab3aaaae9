/*
 * Manages classroom membership in X_Class, one row for each classroom and user pair, through
 * insert, delete and select builders. AddMember reads the user's classrooms first and skips the
 * insert if the pair already exists, so repeated calls add no duplicates. RemoveMember deletes
 * rows that match both IDs. GetClassesThatUserHasJoined returns the user's classroom IDs, empty
 * when there are none.
 */
using System.Collections.Generic;
using System.Data;
using MelleLin.Misc;

namespace MelleLin.DBService
{
    /// <summary>
    /// 班级成员：每行一个用户加入的一个班级（教室）
    /// </summary>
    public static class TClass
    {
        /// <summary>
        /// The column names below are used both for filtering and for reading results.
        /// </summary>
        public static readonly string TableName = "X_Class";
        public static readonly string c_ClassroomID = "ClassroomID";
        public static readonly string c_UserID = "UserID";

        public static void AddMember(long classroomID, long userID)
        {
            if (GetClassesThatUserHasJoined(userID).Contains(classroomID))
                return;

            InsertStringBuilder i = new InsertStringBuilder();
            i.TableName = TableName;
            i.VALUE_ADD(c_ClassroomID, classroomID);
            i.VALUE_ADD(c_UserID, userID);
            i.Run();
        }

        public static void RemoveMember(long classroomID, long userID)
        {
            DeleteStringBuilder d = new DeleteStringBuilder();
            d.TableName = TableName;
            d.WHERE_ADD(c_ClassroomID, classroomID);
            d.WHERE_ADD(c_UserID, userID);
            d.Run();
        }

        public static List<long> GetClassesThatUserHasJoined(long userID)
        {
            List<long> ret = new List<long>();
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;
            s.SELECT_ADD(c_ClassroomID);
            s.WHERE_ADD(c_UserID, userID);
            foreach (DataRow r in s.Run().Rows)
                ret.Add(r[c_ClassroomID].ToLong());
            return ret;
        }
    }
}
