/*
 * Maps one insurance company row of a client so Dapper.Contrib can read and write it; the
 * properties match the columns by name.
 */
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    /// Row of the insurance table of a client.
    /// </summary>
    [Table("insurance")]
    public class InsuranceCompany
    {
        /// <summary>
        /// [Key] marks Idx as generated by the database, so Contrib inserts leave it out and return
        /// the new value.
        /// </summary>
        [Key]
        public int Idx { get; set; }
        public string Name { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Contact { get; set; }
        public string CarrierCode { get; set; }
    }
}
