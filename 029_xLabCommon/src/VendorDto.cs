/*
 * Holds one vendor's name, address, contact name, phone and email as text fields that start empty,
 * plus a nullable idx and a Status that starts as New.
 */
using MySqlClient;
using prineTia.Framework;


namespace xLab.Common
{
    public class VendorDto
    {
        public int? idx { get; set; } = null;
        public string name { get; set; } = string.Empty;
        public string addr { get; set; } = string.Empty;
        public string suite { get; set; } = string.Empty;
        public string city { get; set; } = string.Empty;
        public string state { get; set; } = string.Empty;
        public string zip { get; set; } = string.Empty;
        public string contact_name { get; set; } = string.Empty;
        public string phone { get; set; } = string.Empty;
        public string email { get; set; } = string.Empty;
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
