/*
 * Runs raw SQL on the shared connection in DBCon.Con, which must be open. ClearTable truncates a
 * table by name. GetDbTableData returns an open reader for the caller to close. SetDbTableData
 * runs a statement and reads @@identity inside one read-committed transaction.
 */
namespace MelleLin.DBService
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    internal static class DbTable
    {
        public static int ClearTable(string tableName)
        {
            using (SqlCommand command = DBCon.Con.CreateCommand())
            {
                command.CommandText = "TRUNCATE TABLE " + tableName;
                return command.ExecuteNonQuery();
            }
        }

        public static SqlDataReader GetDbTableData(string sqlstring)
        {
            SqlCommand command = new SqlCommand {
                Connection = DBCon.Con,
                CommandText = sqlstring
            };
            return command.ExecuteReader();
        }

        private static SqlTransaction l_Sqltrans = null;

        /// <summary>
        /// Returns true on success. On any failure it rolls back and rethrows, so it never returns
        /// false. newid keeps its incoming value when the identity query returns no row.
        /// </summary>
        public static bool SetDbTableData(string sqlstring, ref string newid)
        {
            SqlCommand command = new SqlCommand();
            SqlCommand identityCommand = new SqlCommand();
            command.Connection = DBCon.Con;
            identityCommand.Connection = DBCon.Con;
            command.CommandText = sqlstring;
            identityCommand.CommandText = "select @@identity ";
            l_Sqltrans = DBCon.Con.BeginTransaction(IsolationLevel.ReadCommitted);
            command.Transaction = l_Sqltrans;
            identityCommand.Transaction = l_Sqltrans;
            try
            {
                command.ExecuteNonQuery();
                // This read runs on the same connection and transaction, right after the
                // statement.
                SqlDataReader reader = identityCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    newid = Convert.ToString(reader[0]);
                }
                reader.Close();
                l_Sqltrans.Commit();
            }
            catch
            {
                l_Sqltrans.Rollback();
                throw;
            }
            return true;
        }
    }
}
