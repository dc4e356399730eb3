using System.Data.OleDb;
using System.Drawing;
using xLab.Common;
using xLab.Xml;

namespace xLab
{
    /// <summary>
    /// Portal customer record: logo image with its content type, plus tag lines and ad lines, keyed
    /// by idx.
    /// </summary>
    public class PortalCustomerDto
    {

        /// <summary>
        /// portal_customer.idx
        /// </summary>
        public int idx { get; set; }

        /// <summary>
        /// 'image/png'
        /// </summary>
        public string logo_content_type { get; set; }

        /// <summary>
        /// logo
        /// </summary>
        public Image logo { get; set; }


        /// <summary>
        /// tag_lines
        /// </summary>
        public string tag_lines { get; set; }

        /// <summary>
        /// ad_lines
        /// </summary>
        public string ad_lines { get; set; }
    }
}
