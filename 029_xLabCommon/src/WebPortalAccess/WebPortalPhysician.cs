/*
 * Holds one physician record's identifiers, name parts, enabled flag and ClientDb, with a Status
 * starting at New and an indexer that reads or writes any public property by name through
 * reflection.
 */
namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Physician Class
    /// </summary>
    public class WebPortalPhysician
    {
        public int Physician_id { get; set; }
        public string Physician_code { get; set; }
        public string Physician_upin { get; set; }
        public bool Enabled { get; set; }
        public string Physician_lname { get; set; }
        public string Physician_fname { get; set; }
        public string Physician_mname { get; set; }
        public string ClientDb { get; set; }
        /// <summary>
        /// The name lookup is case-sensitive, and a name matching no public property makes
        /// GetProperty return null, so the access throws.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
