using System.Collections.Generic;
using System.Data;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.DBService
{
    /// <summary>
    /// 两个帐户之间的关系（如好友），每行一个方向：UserID 对 RUserID
    /// </summary>
    public static class TCoupleRelation
    {
        public static readonly string TableName = "X_CoupleRelation";
        public static readonly string c_UserID = "UserID";
        public static readonly string c_RUserID = "RUserID";
        public static readonly string c_RelationType = "RelationType";

        public static void Add(long userID, List<long> rUserIDs, CoupleRelationType type)
        {
            foreach (long rUserID in rUserIDs)
                Add(userID, rUserID, type);
        }

        public static void Add(long userID, long rUserID, CoupleRelationType type)
        {
            if (GetRUsers(userID, type).Contains(rUserID))
                return;

            InsertStringBuilder i = new InsertStringBuilder();
            i.TableName = TableName;
            i.VALUE_ADD(c_UserID, userID);
            i.VALUE_ADD(c_RUserID, rUserID);
            i.VALUE_ADD(c_RelationType, (int)type);
            i.Run();
        }

        public static void Remove(long userID, List<long> rUserIDs, CoupleRelationType type)
        {
            foreach (long rUserID in rUserIDs)
            {
                DeleteStringBuilder d = new DeleteStringBuilder();
                d.TableName = TableName;
                d.WHERE_ADD(c_UserID, userID);
                d.WHERE_ADD(c_RUserID, rUserID);
                d.WHERE_ADD(c_RelationType, (int)type);
                d.Run();
            }
        }

        public static List<long> GetRUsers(long userID, CoupleRelationType type)
        {
            List<long> ret = new List<long>();
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;
            s.SELECT_ADD(c_RUserID);
            s.WHERE_ADD(c_UserID, userID);
            s.WHERE_ADD(c_RelationType, (int)type);
            foreach (DataRow r in s.Run().Rows)
                ret.Add(r[c_RUserID].ToLong());
            return ret;
        }
    }
}
