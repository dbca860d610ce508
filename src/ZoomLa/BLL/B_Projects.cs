/*
 * Maps rows of the Projects table to M_Projects objects and writes them back. Both Sel overloads
 * hand a where text, an order text and optional parameters to SqlHelper.Sel. SelectByType loads
 * the single row with a given ID and copies each column into a model. GetInsert and GetUpdate both
 * build their statements from the same Fields list, so each parameter name is also a column name.
 * ID is not among those fields: the insert leaves it to the database, and the update uses it only
 * in its where clause.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ZoomLa.Model;
using ZoomLa.SQLDAL;

namespace ZoomLa.BLL
{
    /// <summary>项目</summary>
    public class B_Projects
    {
        /// <summary>
        /// Every query and statement in this class targets this one table.
        /// </summary>
        private const string Table = "Projects";

        public DataTable Sel(string where, string order)
        {
            return SqlHelper.Sel(Table, where, order);
        }

        public DataTable Sel(string where, string order, SqlParameter[] prams)
        {
            return SqlHelper.Sel(Table, where, order, prams);
        }

        /// <summary>ID 为 id 的项目，没有时为 null</summary>
        public M_Projects SelectByType(int id)
        {
            // The parameter is named "ID"; SqlHelper.CreateCommand adds the "@" so it binds to @ID
            // in the where text.
            DataTable dt = Sel("ID=@ID", "", new[] { new SqlParameter("ID", id) });
            if (dt.Rows.Count == 0)
                return null;
            // Only the first row is read; if several rows matched, the rest would be ignored.
            DataRow r = dt.Rows[0];
            M_Projects m = new M_Projects();
            // The int, decimal, date and boolean columns go through Convert, which throws on
            // DBNull, so a NULL in any of them makes this method throw.
            m.ID = Convert.ToInt32(r["ID"]);
            m.ParentID = Convert.ToInt32(r["ParentID"]);
            // The string columns use "as string ?? \"\"", so a NULL (DBNull) becomes an empty
            // string instead of null.
            m.Name = r["Name"] as string ?? "";
            m.TypeID = Convert.ToInt32(r["TypeID"]);
            m.Price = Convert.ToDecimal(r["Price"]);
            m.UserID = Convert.ToInt32(r["UserID"]);
            m.Requirements = r["Requirements"] as string ?? "";
            m.BeginTime = Convert.ToDateTime(r["BeginTime"]);
            m.CompletionTime = Convert.ToDateTime(r["CompletionTime"]);
            m.ApplicationTime = Convert.ToDateTime(r["ApplicationTime"]);
            m.Leader = r["Leader"] as string ?? "";
            m.WebCoding = r["WebCoding"] as string ?? "";
            m.ProjectLevel = Convert.ToInt32(r["ProjectLevel"]);
            m.Rating = Convert.ToInt32(r["Rating"]);
            m.AuditStatus = Convert.ToInt32(r["AuditStatus"]);
            m.ProStatus = Convert.ToInt32(r["ProStatus"]);
            m.IsSystem = Convert.ToBoolean(r["IsSystem"]);
            m.UserInfo = r["UserInfo"] as string ?? "";
            return m;
        }

        /// <summary>添加项目，成功时大于 0</summary>
        public int GetInsert(M_Projects m)
        {
            // Seventeen parameters, one per column, with ID left out.
            SqlParameter[] prams = Fields(m);
            // Each parameter name becomes the column name, e.g. "ParentID" gives column ParentID
            // and placeholder @ParentID.
            string[] names = prams.Select(p => p.ParameterName).ToArray();
            // Builds "INSERT INTO Projects (ParentID,Name,…) VALUES (@ParentID,@Name,…)" and
            // returns the ExecuteNonQuery row count, which is 1 for one inserted row.
            return SqlHelper.ExecuteSql("INSERT INTO " + Table + " (" + string.Join(",", names) + ") VALUES (@" + string.Join(",@", names) + ")", prams);
        }

        public bool GetUpdate(M_Projects m)
        {
            SqlParameter[] prams = Fields(m);
            // Produces "ParentID=@ParentID,Name=@Name,…", so every field, UserID and IsSystem
            // included, is overwritten from the model.
            string set = string.Join(",", prams.Select(p => p.ParameterName + "=@" + p.ParameterName));
            // The integer ID goes into the where text, e.g. "ID=5"; the result is true when at
            // least one row changed.
            return Update(set, "ID=" + m.ID, prams);
        }

        /// <summary>更新项目，有行被更新时为 true</summary>
        public bool Update(string set, string where, SqlParameter[] prams)
        {
            return SqlHelper.Update(Table, set, where, prams);
        }

        /// <summary>
        /// The list is shared by insert and update, so adding a column here adds it to both
        /// statements; null strings are stored as SQL NULL by SqlHelper.CreateCommand.
        /// </summary>
        private static SqlParameter[] Fields(M_Projects m)
        {
            return new[] {
                new SqlParameter("ParentID", m.ParentID),
                new SqlParameter("Name", m.Name),
                new SqlParameter("TypeID", m.TypeID),
                new SqlParameter("Price", m.Price),
                new SqlParameter("UserID", m.UserID),
                new SqlParameter("Requirements", m.Requirements),
                new SqlParameter("BeginTime", m.BeginTime),
                new SqlParameter("CompletionTime", m.CompletionTime),
                new SqlParameter("ApplicationTime", m.ApplicationTime),
                new SqlParameter("Leader", m.Leader),
                new SqlParameter("WebCoding", m.WebCoding),
                new SqlParameter("ProjectLevel", m.ProjectLevel),
                new SqlParameter("Rating", m.Rating),
                new SqlParameter("AuditStatus", m.AuditStatus),
                new SqlParameter("ProStatus", m.ProStatus),
                new SqlParameter("IsSystem", m.IsSystem),
                new SqlParameter("UserInfo", m.UserInfo)
            };
        }
    }
}
