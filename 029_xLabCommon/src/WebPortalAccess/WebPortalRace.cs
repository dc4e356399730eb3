/*
 * Holds one race entry with idx, code, desc and type, a Status starting at New, and an indexer
 * that gets or sets properties by name.
 */
namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Race Class
    /// </summary>
    public class WebPortalRace
    {
        public int idx { get; set; }
        public string code { get; set; }
        public string desc { get; set; }
        public int type { get; set; }

        /// <summary>
        /// A value set through the indexer must fit the named property's type, or SetValue throws.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }

        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;

    }
}
