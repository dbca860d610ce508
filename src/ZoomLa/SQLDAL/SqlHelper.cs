/*
 * Runs SQL text against the database named by the "Connection" connection string, opening a new
 * connection for each call and disposing of it before the call returns. Sel and Update put
 * statements together from a table name and clause strings, then pass them to ExecuteTable or
 * ExecuteSql. Both of those copy the caller's SqlParameter names and values into the configured
 * provider's own parameters through CreateCommand.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace ZoomLa.SQLDAL
{
    /// <summary>
    /// 数据访问：打开 web.config 中的连接字符串 "Connection"，经其 providerName 的 DbProviderFactory。
    /// </summary>
    public static class SqlHelper
    {
        private static DbCommand CreateCommand(DbConnection conn, string sql, SqlParameter[] prams)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // A null parameter array is treated as no parameters.
            foreach (SqlParameter p in prams ?? new SqlParameter[0])
            {
                DbParameter dp = cmd.CreateParameter();
                // "ID" and "@ID" both end up as "@ID", so callers may omit the prefix.
                dp.ParameterName = p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
                // Null values become DBNull.Value, so a null string property is stored as SQL
                // NULL.
                dp.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(dp);
            }
            return cmd;
        }

        private static DbConnection Open()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["Connection"];
            // The provider is chosen by the providerName of the connection string entry, not fixed
            // to SQL Server.
            DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            conn.ConnectionString = setting.ConnectionString;
            conn.Open();
            return conn;
        }

        public static DataTable ExecuteTable(string sql, params SqlParameter[] prams)
        {
            using (DbConnection conn = Open())
            using (DbDataReader reader = CreateCommand(conn, sql, prams).ExecuteReader())
            {
                DataTable dt = new DataTable();
                // The reader is read in full before the connection is disposed, so the returned
                // table stays usable afterwards.
                dt.Load(reader);
                return dt;
            }
        }

        public static int ExecuteSql(string sql, params SqlParameter[] prams)
        {
            using (DbConnection conn = Open())
            {
                return CreateCommand(conn, sql, prams).ExecuteNonQuery();
            }
        }

        public static DataTable Sel(string table, string where, string order, params SqlParameter[] prams)
        {
            string sql = "SELECT * FROM " + table;
            // An empty or null where or order clause is left out, so Sel("Projects", "", "")
            // selects every row in table order.
            if (!string.IsNullOrEmpty(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(order))
                sql += " ORDER BY " + order;
            return ExecuteTable(sql, prams);
        }

        public static bool Update(string table, string set, string where, params SqlParameter[] prams)
        {
            // A WHERE is always appended; true means at least one row changed, e.g. 1 > 0, while a
            // where clause matching nothing gives false.
            return ExecuteSql("UPDATE " + table + " SET " + set + " WHERE " + where, prams) > 0;
        }
    }
}
