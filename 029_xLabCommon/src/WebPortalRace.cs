/*
 * Holds one race lookup row, with an indexer that reads and writes its properties by name through
 * reflection.
 */
using System.Data;
using prineTia.Framework;
using Share = MySqlClient.MySqlClientProxy;
using xLab.Types;
using xLab.Enums;

namespace xLab.Common
{
    public class WebPortalRace
    {
        public int idx { get; set; }
        public string code { get; set; }
        public string desc { get; set; }
        public int type { get; set; }

        public eStatus Status { get; set; }

        /// <summary>
        /// An unknown name makes GetProperty return null, and the access then throws. Setting also
        /// needs a value of the property's type.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return this.GetType().GetProperty(propertyName).GetValue(this, null);
            }

            set
            {
                this.GetType().GetProperty(propertyName).SetValue(this, value, null);

            }
        }
    }
}
