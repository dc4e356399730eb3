/*
 * Row shape for the physicians table as read and written through Dapper.Contrib, keyed by
 * Physician_id.
 */
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    [Table("physicians")]
    public class PhysicianEntity
    {
        [Key]
        public int Physician_id { get; set; }

        public string Physician_code { get; set; }

        public string Physician_upin { get; set; }

        public string Physician_lname { get; set; }

        public string Physician_fname { get; set; }

        public string Physician_mname { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Not written to the table; a new instance starts as RecordStatus.New.
        /// </summary>
        [Write(false)]
        public string recordstatus { get; set; } = RecordStatus.New;
    }
}
