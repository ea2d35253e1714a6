using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using WebXinLib.Utils;

namespace WebXinLib.Db
{
    /// <summary>
    /// 数据库访问，SQL 中的 @p0、@p1 ... 依次取 args 的值
    /// </summary>
    public static class DbHelper
    {
        private static MySqlCommand Command(MySqlConnection conn, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        /// <summary>
        /// Every call re-reads the config file and opens a new connection. utf8mb4 lets four-byte
        /// characters round-trip.
        /// </summary>
        private static MySqlConnection Open()
        {
            Dictionary<string, string> settings = Config.Load();
            MySqlConnection conn = new MySqlConnection(new MySqlConnectionStringBuilder
            {
                Server = settings["db.ip"],
                Database = settings["db.name"],
                UserID = settings["db.username"],
                Password = settings["db.password"],
                CharacterSet = "utf8mb4"
            }.ConnectionString);
            conn.Open();
            return conn;
        }

        public static int Execute(string sql, params object[] args)
        {
            // The connection closes after each statement, so separate calls never share a
            // transaction.
            using (MySqlConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        public static int Count(string sql, params object[] args)
        {
            using (MySqlConnection conn = Open())
            {
                // Meant for single-value queries such as COUNT(*).
                return System.Convert.ToInt32(Command(conn, sql, args).ExecuteScalar());
            }
        }

        public static DataTable GetTable(string sql, params object[] args)
        {
            using (MySqlConnection conn = Open())
            {
                DataTable table = new DataTable();
                // Load reads every row before the connection is disposed, so the table stays
                // usable after the close.
                table.Load(Command(conn, sql, args).ExecuteReader());
                return table;
            }
        }

        public static List<DataField> GetList(string sql, params object[] args)
        {
            List<DataField> list = new List<DataField>();
            foreach (DataRow row in GetTable(sql, args).Rows)
            {
                list.Add(new DataField(row));
            }
            return list;
        }

        public static DataField GetField(string sql, params object[] args)
        {
            // " LIMIT 1" is appended, so sql must not carry its own LIMIT. Gives null when no row
            // matches.
            List<DataField> list = GetList(sql + " LIMIT 1", args);
            return list.Count > 0 ? list[0] : null;
        }
    }
}
