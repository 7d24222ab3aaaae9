/*
 * Stores knowledge points, each a grade, subject, chapter and point text, in one table whose rows
 * are identified by KnowledgePointID. AddKnowledgePoint finds a row matching all four text columns
 * and inserts one only when none exists, so adding an existing combination returns its id instead
 * of creating a second row. GetKnowledgePoint reads a row back by that id into a
 * KnowledgePointData.
 */
using System;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.DBService
{
    public static class TKnowledgePoint
    {
        public static readonly string TableName = "KnowledgePoint";
        public static readonly string c_KnowledgePointID = "KnowledgePointID";
        public static readonly string c_Grade = "Grade";
        public static readonly string c_Subject = "Subject";
        public static readonly string c_Chapter = "Chapter";
        public static readonly string c_Point = "Point";

        /// <summary>
        /// 添加一条新知识点
        /// 如果已经存在，返回知识点在表中的uniqueID
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static long AddKnowledgePoint(KnowledgePointData data)
        {
            long uniqueID;
            SelectStringBuilder srchKpID = new SelectStringBuilder();
            srchKpID.TableName = TableName;
            srchKpID.SELECT_ADD(c_KnowledgePointID);
            srchKpID.WHERE_ADD(c_Grade, data.Grade);
            srchKpID.WHERE_ADD(c_Subject, data.Subject);
            srchKpID.WHERE_ADD(c_Chapter, data.Chapter);
            srchKpID.WHERE_ADD(c_Point, data.KnowledgePoint);
            var resultTable = srchKpID.Run();

            // When nothing matches, the insert runs and its Run result is returned as the id; when
            // rows match, the id of the first returned row is used.
            if (resultTable.Rows.Count == 0)//不存在
            {
                InsertStringBuilder insertKp = new InsertStringBuilder();
                insertKp.TableName = TableName;
                insertKp.VALUE_ADD(c_Grade, data.Grade);
                insertKp.VALUE_ADD(c_Subject, data.Subject);
                insertKp.VALUE_ADD(c_Chapter, data.Chapter);
                insertKp.VALUE_ADD(c_Point, data.KnowledgePoint);
                uniqueID = insertKp.Run();
            }
            else
            {
                uniqueID = ConvertEx.ToLong(resultTable.Rows[0][c_KnowledgePointID]);
            }
            return uniqueID;
        }

        public static KnowledgePointData GetKnowledgePoint(long knowledgePointID)
        {
            SelectStringBuilder getKp = new SelectStringBuilder();
            getKp.TableName = TableName;
            getKp.SELECT_ADD("*");
            getKp.WHERE_ADD(c_KnowledgePointID, knowledgePointID);
            var resultTable = getKp.Run();
            // Only the first row is read, and null means no row has that id.
            if (resultTable.Rows.Count > 0)
            {
                KnowledgePointData data = new KnowledgePointData();
                data.Grade = Convert.ToString(resultTable.Rows[0][c_Grade]);
                data.Subject = Convert.ToString(resultTable.Rows[0][c_Subject]);
                data.Chapter = Convert.ToString(resultTable.Rows[0][c_Chapter]);
                data.KnowledgePoint = Convert.ToString(resultTable.Rows[0][c_Point]);
                return data;
            }
            else
            {
                return null;
            }
        }
    }
}
