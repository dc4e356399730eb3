/*
 * Holds one relationship entry with idx, Code and Desc, a Status starting at New, and an indexer
 * that gets or sets properties by name through reflection.
 */
namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Relationship Class
    /// </summary>
    public class WebPortalRelationship
    {
        public int idx { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }

        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
