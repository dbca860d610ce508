/*
 * Property bag for one row of the Projects table. B_Projects.SelectByType fills it column by
 * column, and B_Projects.Fields writes it back on insert and update. ID is read from the row but
 * is left out of those writes; it only selects the row to update.
 */
using System;

namespace ZoomLa.Model
{
    /// <summary>项目</summary>
    public class M_Projects
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; }
        public int TypeID { get; set; }
        public decimal Price { get; set; }
        /// <summary>创建人</summary>
        public int UserID { get; set; }
        public string Requirements { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime CompletionTime { get; set; }
        public DateTime ApplicationTime { get; set; }
        /// <summary>负责人，以逗号分隔</summary>
        public string Leader { get; set; }
        /// <summary>参与人，以逗号分隔</summary>
        public string WebCoding { get; set; }
        public int ProjectLevel { get; set; }
        public int Rating { get; set; }
        public int AuditStatus { get; set; }
        public int ProStatus { get; set; }
        public bool IsSystem { get; set; }
        public string UserInfo { get; set; }
    }
}
