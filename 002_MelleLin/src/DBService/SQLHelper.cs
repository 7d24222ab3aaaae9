/*
 * Builds SQL text for SELECT, INSERT, UPDATE and DELETE from column-to-value dictionaries and runs
 * it on DBCon.Con. Each builder collects values through its *_ADD overloads and renders the
 * statement in its private SQL property. Its Run then creates a command and binds the non-null
 * values with SQLHelper.AddParameters. Placeholder names are positional: the n-th dictionary entry
 * becomes prefix plus n, and the SQL text and the bindings both enumerate the same unchanged
 * dictionary, so the names line up. Null values are written into the SQL as IS NULL or NULL and
 * get no parameter, but still use up an index.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.DBService
{
    public static class SQLHelper
    {
        /// <summary>
        /// Renders the dictionary as an AND-joined condition with the values inlined as literals
        /// instead of parameters. Strings are wrapped in single quotes with each inner quote
        /// doubled, so it's becomes 'it''s'. Other values are concatenated as their ToString text
        /// without quotes, and a null value becomes IS NULL. An empty dictionary yields an empty
        /// string, and the WHERE keyword is never included.
        /// </summary>
        public static string BuildWhereSubSentence(Dictionary<string, object> where)
        {
            string whereSubSentence = "";

            if (where.Count > 0)
            {
                foreach (KeyValuePair<string, object> kvPair in where)
                {
                    if (kvPair.Value == null)
                    {
                        whereSubSentence += (kvPair.Key + " IS NULL AND ");
                    }
                    else
                    {
                        string quote = (kvPair.Value is string) ? "'" : "";
                        object literal = (kvPair.Value is string) ? ((string)kvPair.Value).Replace("'", "''") : kvPair.Value;
                        whereSubSentence += (kvPair.Key + "=" + quote + literal + quote + " AND ");
                    }
                }

                // Every clause ends in " AND ", so the last one is cut off: {a:1, b:"x"} gives a=1
                // AND b='x'.
                if (whereSubSentence.EndsWith(" AND "))
                    whereSubSentence = whereSubSentence.Remove(whereSubSentence.Length - " AND ".Length);
            }

            return whereSubSentence;
        }

        internal static string BuildWhereSubSentence(Dictionary<string, object> where, string paramPrefix)
        {
            string whereSubSentence = "";
            int paramIndex = 0;

            foreach (KeyValuePair<string, object> kvPair in where)
            {
                if (kvPair.Value == null)
                {
                    whereSubSentence += (kvPair.Key + " IS NULL AND ");
                }
                else
                {
                    whereSubSentence += (kvPair.Key + "=" + paramPrefix + paramIndex + " AND ");
                }
                // Incremented for null entries too, so each index equals the entry's position and
                // matches the names AddParameters binds, since it counts the same way.
                paramIndex++;
            }

            if (whereSubSentence.EndsWith(" AND "))
                whereSubSentence = whereSubSentence.Remove(whereSubSentence.Length - " AND ".Length);

            return whereSubSentence;
        }

        internal static void AddParameters(System.Data.SqlClient.SqlCommand cmd, Dictionary<string, object> values, string paramPrefix)
        {
            int paramIndex = 0;

            foreach (KeyValuePair<string, object> kvPair in values)
            {
                if (kvPair.Value != null)
                    cmd.Parameters.AddWithValue(paramPrefix + paramIndex, kvPair.Value);
                paramIndex++;
            }
        }
    }

    /// <summary>
    /// 用来构造查询字符串
    /// </summary>
    public class SelectStringBuilder
    {
        /// <summary>
        /// Columns for the select list, in the order added; an empty list renders as *.
        /// </summary>
        List<string> _requiredColumns = new List<string>();
        Dictionary<string, object> _conditionColumns = new Dictionary<string, object>();

        /// <summary>
        /// Inserted into the SQL text as is; it has only a setter, and if it is never set the FROM
        /// clause is left empty.
        /// </summary>
        string _tableName;
        public string TableName
        {
            set { _tableName = value; }
        }

        private string SQL
        {
            get
            {
                string selectFormat = "SELECT {0} FROM {1}";
                string selectWhereFormat = "SELECT {0} FROM {1} WHERE {2}";
                string columns = "";
                string whereCondition = "";

                if (_requiredColumns.Count == 0)
                    columns = "*";
                else
                {
                    foreach (string col in _requiredColumns)
                        columns += col + ",";
                }

                // Drops the trailing comma left by the loop; the * case has none to drop.
                if (columns.EndsWith(","))
                    columns = columns.Remove(columns.Length - 1);

                if (_conditionColumns.Count > 0)
                {
                    int paramIndex = 0;
                    foreach (KeyValuePair<string, object> kvPair in _conditionColumns)
                    {
                        if (kvPair.Value == null)
                        {
                            whereCondition += (kvPair.Key + " IS NULL AND ");
                        }
                        else
                        {
                            whereCondition += (kvPair.Key + "=@w" + paramIndex + " AND ");
                        }
                        paramIndex++;
                    }

                    if (whereCondition.EndsWith(" AND "))
                        whereCondition = whereCondition.Remove(whereCondition.Length - " AND ".Length);
                }

                // The WHERE keyword is added only when there are conditions, so an empty condition
                // set selects every row.
                if(_conditionColumns.Count > 0)
                    return string.Format(selectWhereFormat, columns, _tableName, whereCondition);
                else
                    return string.Format(selectFormat, columns, _tableName);
            }
        }

        private List<string> SELECT
        {
            get { return _requiredColumns; }
        }

        private Dictionary<string, object> WHERE
        {
            get { return _conditionColumns; }
        }
        
        /// <summary>
        /// Appends to the select list; repeated calls accumulate and duplicate columns are kept.
        /// </summary>
        public void SELECT_ADD(params string[] columns)
        {
            SELECT.AddRange(columns);
        }

        /// <summary>
        /// Each overload adds one equality condition; Dictionary.Add throws ArgumentException if
        /// the column was already added.
        /// </summary>
        public void WHERE_ADD(string column, string value)
        {
            WHERE.Add(column, value);
        }

        public void WHERE_ADD(string column, long value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, int value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, short value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, byte value)
        {
            WHERE.Add(column, value);
        }
        /// <summary>
        /// Char and DateTime values are stored as their ToString text, so they are bound as string
        /// parameters; the DateTime text follows the current culture's format.
        /// </summary>
        public void WHERE_ADD(string column, char value)
        {
            WHERE.Add(column, value.ToString());
        }
        public void WHERE_ADD(string column, DateTime value)
        {
            WHERE.Add(column, value.ToString());
        }

        public System.Data.DataTable Run()
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            // The adapter is built from the text and DBCon.Con, which gives it a SelectCommand
            // before any parameters are added.
            using (var dataAdapter = new System.Data.SqlClient.SqlDataAdapter(this.SQL, DBCon.Con))
            {
                SQLHelper.AddParameters(dataAdapter.SelectCommand, _conditionColumns, "@w");
                dataAdapter.Fill(dt);
                return dt;
            }
        }
    }

    public class InsertStringBuilder
    {
        string _tableName;
        public string TableName
        {
            set { _tableName = value; }
        }

        /// <summary>
        /// Column-to-value data for the row, in the order added; null values are written as the
        /// NULL literal.
        /// </summary>
        Dictionary<string, object> _datas = new Dictionary<string, object>();

        private string SQL
        {
            get
            {
                string insertFormat = "INSERT INTO {0} ({1}) VALUES ({2}) SELECT @@IDENTITY";
                string colPart = "";
                string valuePart = "";

                foreach (string colKey in _datas.Keys)
                {
                    colPart += (colKey + ",");
                }
                if (colPart.EndsWith(","))
                    colPart = colPart.Remove(colPart.Length - 1);

                int paramIndex = 0;
                foreach (object obj in _datas.Values)
                {
                    if (obj == null)
                    {
                        valuePart += ("NULL,");
                    }
                    else
                    {
                        valuePart += ("@v" + paramIndex + ",");
                    }
                    // Advances for NULL entries as well, so the placeholder numbers match what
                    // AddParameters binds.
                    paramIndex++;
                }
                if (valuePart.EndsWith(","))
                    valuePart = valuePart.Remove(valuePart.Length - 1);

                return string.Format(insertFormat, _tableName, colPart, valuePart);
            }
        }

        private Dictionary<string, object> VALUE
        {
            get { return _datas; }
        }

        /// <summary>
        /// Each overload adds one column value; a repeated column makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public void VALUE_ADD(string column, string value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, float value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, long value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, int value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, short value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, byte value)
        {
            VALUE.Add(column, value);
        }
        /// <summary>
        /// Char and DateTime values are stored as strings, the DateTime in the current culture's
        /// format.
        /// </summary>
        public void VALUE_ADD(string column, char value)
        {
            VALUE.Add(column, value.ToString());
        }
        public void VALUE_ADD(string column, DateTime value)
        {
            VALUE.Add(column, value.ToString());
        }

        public long Run()
        {
            if (DBCon.Con != null)
            {
                using (var run_cmd = DBCon.Con.CreateCommand())
                {
                    run_cmd.CommandText = SQL;
                    SQLHelper.AddParameters(run_cmd, _datas, "@v");

                    return MelleLin.Misc.ConvertEx.ToLong(run_cmd.ExecuteScalar(), 0);
                }
            }
            else
            {
                return 0;
            }
        }
    }

    public class DeleteStringBuilder
    {
        string _tableName;
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        Dictionary<string, object> _where = new Dictionary<string, object>();
        private Dictionary<string, object> WHERE
        {
            get { return _where; }
            set { _where = value; }
        }

        private string SQL
        {
            get { return "DELETE FROM " + TableName + " WHERE " +  SQLHelper.BuildWhereSubSentence(WHERE, "@w"); }
        }

        /// <summary>
        /// Each overload adds one condition; a repeated column throws ArgumentException, and char
        /// and DateTime values are stored as strings.
        /// </summary>
        public void WHERE_ADD(string column, string value)
        {
            WHERE.Add(column, value);
        }

        public void WHERE_ADD(string column, long value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, int value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, short value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, byte value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, char value)
        {
            WHERE.Add(column, value.ToString());
        }
        public void WHERE_ADD(string column, DateTime value)
        {
            WHERE.Add(column, value.ToString());
        }

        public void Run()
        {
            if (DBCon.Con != null)
            {
                using (var cmd = DBCon.Con.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    SQLHelper.AddParameters(cmd, WHERE, "@w");
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class UpdateStringBuilder
    {
        string _tableName;
        public string TableName
        {
            set { _tableName = value; }
        }

        Dictionary<string, object> _conditionColumns = new Dictionary<string, object>();
        Dictionary<string, object> _datas = new Dictionary<string, object>();
        private string SQL
        {
            get
            {
                string updateWhereFormat = "UPDATE {0} SET {1} WHERE {2}";
                string updateFormat = "UPDATE {0} SET {1}";

                string updateSetPart = "";
                string whereCondition = "";

                int paramIndex = 0;
                foreach (var kvPair in _datas)
                {
                    updateSetPart += (kvPair.Key + "=");


                    if (kvPair.Value == null)
                    {
                        updateSetPart += ("NULL");
                    }
                    else
                    {
                        updateSetPart += "@v" + paramIndex;
                    }

                    updateSetPart += ", ";
                    paramIndex++;
                }

                if (updateSetPart.EndsWith(", "))
                    updateSetPart = updateSetPart.Remove(updateSetPart.Length - 2);

                // Restarts the count for the conditions; their @w prefix keeps these names apart
                // from the @v ones.
                paramIndex = 0;
                foreach (var kvPair in _conditionColumns)
                {
                    if (kvPair.Value == null)
                    {
                        whereCondition += (kvPair.Key + " IS NULL AND ");
                    }
                    else
                    {
                        whereCondition += (kvPair.Key + "=@w" + paramIndex + " AND ");
                    }
                    paramIndex++;
                }

                if (whereCondition.EndsWith(" AND "))
                    whereCondition = whereCondition.Remove(whereCondition.Length - " AND ".Length);


                // Without conditions the statement has no WHERE clause and applies to every row of
                // the table.
                if (_conditionColumns.Count > 0)
                    return string.Format(updateWhereFormat, _tableName, updateSetPart, whereCondition);
                else //危险，更新所有字段
                    return string.Format(updateFormat, _tableName, updateSetPart);
            }

        }

        private Dictionary<string, object> WHERE
        {
            get { return _conditionColumns; }
        }

        private Dictionary<string, object> VALUE
        {
            get { return _datas; }
        }

        /// <summary>
        /// Each overload adds one condition; a repeated column throws ArgumentException, and char
        /// and DateTime values are stored as strings.
        /// </summary>
        public void WHERE_ADD(string column, string value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, long value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, int value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, short value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, byte value)
        {
            WHERE.Add(column, value);
        }
        public void WHERE_ADD(string column, char value)
        {
            WHERE.Add(column, value.ToString());
        }
        public void WHERE_ADD(string column, DateTime value)
        {
            WHERE.Add(column, value.ToString());
        }

        /// <summary>
        /// Each overload adds one SET column; duplicates throw ArgumentException, and char and
        /// DateTime values are stored as strings.
        /// </summary>
        public void VALUE_ADD(string column, string value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, float value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, long value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, int value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, short value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, byte value)
        {
            VALUE.Add(column, value);
        }
        public void VALUE_ADD(string column, char value)
        {
            VALUE.Add(column, value.ToString());
        }
        public void VALUE_ADD(string column, DateTime value)
        {
            VALUE.Add(column, value.ToString());
        }

        public int Run()
        {
            if (DBCon.Con != null)
            {
                using (var cmd = DBCon.Con.CreateCommand())
                {
                    cmd.CommandText = this.SQL;
                    SQLHelper.AddParameters(cmd, _datas, "@v");
                    SQLHelper.AddParameters(cmd, _conditionColumns, "@w");
                    return cmd.ExecuteNonQuery();
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
