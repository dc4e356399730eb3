/*
 * Maps one row of the xoets table for Dapper.Contrib. xoe_idx is the key, and each other property
 * matches a column by name.
 */
using Dapper.Contrib.Extensions;
using System;

namespace xLab.Types
{
    [Table("xoets")]
    public class XoeTypeDto
    {
        /// <summary>
        /// Dapper.Contrib treats this key as generated by the database, so inserts leave it out.
        /// </summary>
        [Key]
        public int xoe_idx { get; set; }
        public string xoe_tscode { get; set; }
        public int xoe_order { get; set; }
        public int xoe_facility { get; set; }
        public int xoe_tab { get; set; }
        public string xoe_tsname { get; set; }
        public bool xoe_allowpriority { get; set; }
        public bool xoe_requires_approval { get; set; }
        public DateTime lastmodified { get; set; }
    }
}
