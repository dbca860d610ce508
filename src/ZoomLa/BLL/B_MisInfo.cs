/*
 * Reads and updates rows of the MisInfo table by passing caller-built where, order and set clauses
 * straight to SqlHelper.
 */
using System.Data;
using ZoomLa.SQLDAL;

namespace ZoomLa.BLL
{
    /// <summary>协商信息</summary>
    public class B_MisInfo
    {
        public DataTable Sel(string where, string order)
        {
            return SqlHelper.Sel("MisInfo", where, order);
        }

        public bool Update(string set, string where)
        {
            return SqlHelper.Update("MisInfo", set, where);
        }
    }
}
