/*
 * Reads and writes the UserIDCreatedLastTime column of the X_UserIDGenInfo table, treating it as
 * holding a single value.
 */
using MelleLin.Misc;
using System.Data;

namespace MelleLin.DBService
{
    public static class TUserIDGenInfo
    {
        public static readonly string TableName = "X_UserIDGenInfo";
        public static readonly string c_UserIDCreatedLastTime = "UserIDCreatedLastTime";

        /// <summary>
        /// Only the first row is read; an empty table gives 0.
        /// </summary>
        public static long GetUserIDCreatedLastTime()
        {
            SelectStringBuilder b = new SelectStringBuilder();
            b.TableName = TableName;
            b.SELECT_ADD(c_UserIDCreatedLastTime);
            DataTable dt = b.Run();

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0][c_UserIDCreatedLastTime].ToLong();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// No WHERE condition is added, so the update is not restricted to any particular row.
        /// </summary>
        public static void SetUserIDCreatedLastTime(long userID)
        {
            UpdateStringBuilder ub = new UpdateStringBuilder();
            ub.TableName = TableName;
            ub.VALUE_ADD(c_UserIDCreatedLastTime, userID);

            ub.Run();
        }
    }
}
