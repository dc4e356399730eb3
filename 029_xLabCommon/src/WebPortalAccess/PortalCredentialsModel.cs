/*
 * Carries one credentials row: its id, the owning client's idx, the password value, and a Status
 * that starts as New.
 */
using xLab.Enums;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common.WebPortalAccess
{
    public class PortalCredentialsDto
    {
        public int? cred_id { get; set; }
        public int? client_idx { get; set; }
        public string password { get; set; }
        public eStatus Status { get; set; } = eStatus.New;

    }
}
