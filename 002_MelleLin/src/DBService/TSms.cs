/*
 * Keeps short message texts in one table, each row pairing a type with a content string. Every
 * method builds a fresh select, insert or delete builder, sets the table name, adds column
 * conditions or values and calls Run, so the calls share no state and need no order. Add checks
 * for an identical type and content pair before it inserts. The two GetSms overloads return the
 * texts grouped by type, as lists keyed by type in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace MelleLin.DBService
{
    public static class TSms
    {
        public static readonly string TableName = "T_Sms";
        public static readonly string c_SmsType = "SmsType";
        public static readonly string c_SmsContent = "SmsContent";

        /// <summary>
        /// 如果原来没有，那么将信息插入，如果已经有了那么不执行插入操作
        /// </summary>
        /// <param name="smsType"></param>
        /// <param name="smsContent"></param>
        /// <returns></returns>
        public static long Add(string smsType, string smsContent)
        {
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;
            s.SELECT_ADD("*");
            s.WHERE_ADD(c_SmsType, smsType);
            s.WHERE_ADD(c_SmsContent, smsContent);
            DataTable t = s.Run();
            // A null table counts as an empty one, so the insert also runs when the select gives
            // back nothing; an existing pair makes the method return -1 instead of the insert
            // result.
            if (t == null || t.Rows.Count == 0)
            {
                InsertStringBuilder i = new InsertStringBuilder();
                i.TableName = TableName;
                i.VALUE_ADD(c_SmsType, smsType);
                i.VALUE_ADD(c_SmsContent, smsContent);
                return i.Run();
            }
            else
                return -1;
        }

        public static bool Remove(string smsContent)
        {
            // Rows are matched on content alone, so one text saved under several types is removed
            // from all of them; the result is true whatever Run did.
            DeleteStringBuilder d = new DeleteStringBuilder();
            d.TableName = TableName;
            d.WHERE_ADD(c_SmsContent, smsContent);
            d.Run();
            return true;
        }

        public static Dictionary<string, List<string>> GetSms(IEnumerable<string> smsTypes)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            foreach (string smsType in smsTypes)
            {
                // Every requested type gets a key, with an empty list when no row matches; a type
                // named twice is queried again and its list replaced.
                result[smsType] = new List<string>();
                SelectStringBuilder s = new SelectStringBuilder();
                s.TableName = TableName;
                s.SELECT_ADD("*");
                s.WHERE_ADD(c_SmsType, smsType);
                DataTable t = s.Run();

                if (t != null)
                {
                    foreach (DataRow dr in t.Rows)
                    {
                        result[smsType].Add(Convert.ToString(dr[c_SmsContent]));
                    }
                }
            }

            return result;
        }

        public static Dictionary<string, List<string>> GetSms()
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            // One query reads the whole table; a list is created the first time its type appears,
            // so only types that have rows become keys.
            SelectStringBuilder s = new SelectStringBuilder();
            s.TableName = TableName;
            s.SELECT_ADD("*");
            DataTable t = s.Run();
            if (t != null)
            {
                foreach (DataRow dr in t.Rows)
                {
                    var smsType = Convert.ToString(dr[c_SmsType]);
                    var smsContent = Convert.ToString(dr[c_SmsContent]);
                    if (!result.ContainsKey(smsType))
                        result[smsType] = new List<string>();
                    result[smsType].Add(smsContent);
                }
            }
        
            return result;        
        }
    }
}
