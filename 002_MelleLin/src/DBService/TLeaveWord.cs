/*
 * Stores and fetches offline messages in the X_LeaveWord table through the insert, select and
 * delete string builders. Each row is read back as a LeaveWordData keyed by its ID, and a
 * recipient's messages are fetched and deleted as a group by the MsgTo column.
 */
using System.Collections.Generic;
using MelleLin.Misc;
using System.Data;
using System;
using System.Windows.Forms;

namespace MelleLin.DBService
{
    /// <summary>
    /// Read-only row of the message table: the row ID, the sender and recipient account numbers,
    /// and the text.
    /// </summary>
    public class LeaveWordData
    {
        public readonly long ID;
        public readonly long From;
        public readonly long To;
        public readonly string Content;

        public LeaveWordData(long id, long from, long to, string content)
        {
            ID = id; From = from; To = to; Content = content;
        }
    }

    /// <summary>
    /// 用户留言。
    /// </summary>
    /// <remarks>
    /// 只支持离线留言。因为用户在线的话，留言立刻转发过去，不存库。
    /// </remarks>
    public static class TLeaveWord
    {
        public static readonly string TableName = "X_LeaveWord";
        public static readonly string c_ID = "ID";
        public static readonly string c_From = "MsgFrom";
        public static readonly string c_To = "MsgTo";
        public static readonly string c_Content = "MsgContent";

        /// <summary>
        /// 添加一条离线留言，返回新留言的 ID。
        /// </summary>
        public static long Add(long from, long to, string content)
        {
            InsertStringBuilder ib = new InsertStringBuilder();
            ib.TableName = TableName;
            ib.VALUE_ADD(c_From, from);
            ib.VALUE_ADD(c_To, to);
            ib.VALUE_ADD(c_Content, content);

            return ib.Run();
        }

        /// <summary>
        /// Selects every column of the rows whose recipient is account and returns them keyed by
        /// message ID. A null table yields an empty dictionary, and a repeated ID would make
        /// Dictionary.Add throw.
        /// </summary>
        public static Dictionary<long, LeaveWordData> GetLeaveWordsForSpecialAccount(long account)
        {
            Dictionary<long, LeaveWordData> ret = new Dictionary<long, LeaveWordData>();

            SelectStringBuilder b = new SelectStringBuilder();
            b.TableName = TableName;
            b.SELECT_ADD("*");
            b.WHERE_ADD(c_To, account);
            DataTable dt = b.Run();

            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    LeaveWordData lwd = LeaveWordDataFromDataRow(row);
                    if (lwd != null) ret.Add(lwd.ID, lwd);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes every message addressed to account in one statement. Anything still needed must
        /// be read with GetLeaveWordsForSpecialAccount before this runs.
        /// </summary>
        public static void RemoveLeaveWordsForSpecialAccount(long account)
        {
            DeleteStringBuilder db = new DeleteStringBuilder();
            db.TableName = TableName;
            db.WHERE_ADD(c_To, account);
            db.Run();
        }

        /// <summary>
        /// Numeric columns go through the ToLong extension; the content cell goes through
        /// Convert.ToString, which turns DBNull into an empty string.
        /// </summary>
        static LeaveWordData LeaveWordDataFromDataRow(DataRow row)
        {
            return new LeaveWordData(
                row[c_ID].ToLong(),
                row[c_From].ToLong(),
                row[c_To].ToLong(),
                System.Convert.ToString(row[c_Content])
                );
        }
    }
}
