/*
 * Shares one SQL Server connection through a static field. Creating DBConLiftTime opens it from
 * the MelleLinDB connection string, and disposing it closes the connection and sets the field to
 * null, so database calls belong inside that lifetime.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace MelleLin.DBService
{
    /// <summary>
    /// 数据库连接（连接字符串来自配置文件的 connectionStrings："MelleLinDB"）
    /// </summary>
    public static class DBCon
    {
        internal static SqlConnection Con;
    }

    /// <summary>
    /// 在其生存期内打开数据库连接，Dispose 时关闭
    /// </summary>
    public class DBConLiftTime : System.IDisposable
    {
        public DBConLiftTime()
        {
            DBCon.Con = new SqlConnection(ConfigurationManager.ConnectionStrings["MelleLinDB"].ConnectionString);
            DBCon.Con.Open();
        }

        public void Dispose()
        {
            DBCon.Con.Close();
            DBCon.Con = null;
        }
    }
}
