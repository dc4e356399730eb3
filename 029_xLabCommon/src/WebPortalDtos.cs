/*
 * Carriers for portal rows. PortalCustomerDto holds the raw byte columns of the customer table
 * next to the decoded forms that ReadPersistent fills, and WebPortalClientDto takes rows of the
 * portal clients table.
 */
namespace xLab.Common
{
    using System.IO;
    using xLab.Enums;
    using prineTia.Framework;
    using MySqlClient;

    public class PortalCustomerDto
    {
        public int? idx { get; set; }
        public string logo_content_type { get; set; }
        public byte[] logo { get; set; }
        public byte[] tag_lines { get; set; }
        public byte[] ad_lines { get; set; }
        public eStatus Status { get; set; }

        /// <summary>
        /// Built from logo by ReadPersistent, and left null when that column is NULL.
        /// </summary>
        public MemoryStream LogoMs { get; set; }

        public string TagLines { get; set; }
        public string AdLines { get; set; }
    }

    public class WebPortalClientDto
    {
        public int? idx { get; set; }
        public string client_id { get; set; }
        public string client_uid { get; set; }
        public string db_name { get; set; }
    }
}
