/*
 * Opens MySQL connections from the "POS" connection string in the application config and fills a
 * DataTable from a SQL query. The connection comes back already open, and the caller must close
 * it.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["POS"].ConnectionString);
            conn.Open();
            return conn;
        }
        public DataTable List(string sql, MySqlConnection conn)
        {
            DataTable dt = new DataTable();
            // Fill runs the query over the caller's open connection and leaves it open.
            new MySqlDataAdapter(sql, conn).Fill(dt);
            return dt;
        }
    }
}
