/*
 * Holds one row of the orders table as plain settable properties, with nullable ints for ids that
 * may be missing and an extra Status of type eStatus that no o_ column carries.
 */
using System;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of the orders table.
    /// </summary>
    public class OrderDtoType
    {
        public int? o_id { get; set; }
        public int? o_sid { get; set; }
        public string o_vid { get; set; }
        public int? o_testid { get; set; }
        public string o_status { get; set; }
        public string o_priority { get; set; }
        public string o_placer { get; set; }
        public int? o_reflab { get; set; }
        public int? o_containerid { get; set; }
        /// <summary>
        /// These four flags are independent of the matching time columns, so a true flag can sit
        /// beside a time that was never set.
        /// </summary>
        public bool o_final { get; set; }
        public bool o_billed { get; set; }
        public bool o_collected { get; set; }
        public bool o_reviewed { get; set; }
        public int? o_orderedby { get; set; }
        public int? o_collectedby { get; set; }
        public int? o_startedby { get; set; }
        public int? o_editedby { get; set; }
        public int? o_reviewedby { get; set; }
        public int? o_verifyedby { get; set; }
        /// <summary>
        /// The time columns are non-nullable DateTime, so a time the row does not have reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime o_dtordered { get; set; }
        public DateTime o_dtcollected { get; set; }
        public DateTime o_dtstarted { get; set; }
        public DateTime o_dtedited { get; set; }
        public DateTime o_dtreviewed { get; set; }
        public DateTime o_dtverified { get; set; }
        public DateTime o_dtbilled { get; set; }
        /// <summary>
        /// The only member without the o_ prefix; it is an eStatus value kept apart from the text
        /// in o_status.
        /// </summary>
        public eStatus Status { get; set; }
    }
}
