using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;
using xLab.Common.WebPortalAccess;

namespace WP2Updater
{
    public partial class UpdateWP2
    {
        /// <summary>
        /// Gives each physician of the client's database the Physician_id the list holds for its
        /// Physician_code. Update21050701 calls it as PortalPhysicianModel.UpdatePhysicianIds,
        /// which xLab.Common does not have.
        /// </summary>
        private static void UpdatePhysicianIds(string dbName_, List<WebPortalPhysician> physicians_)
        {
            using (MySqlClientProxy proxy = new MySqlClientProxy(dbName_))
            {
                foreach (var p in physicians_)
                {
                    proxy.ClearParameters();
                    proxy.AddWithValue("@ID", p.Physician_id, eStringAfiOptions.TruncateLongStrings);
                    proxy.AddWithValue("@CODE", p.Physician_code, eStringAfiOptions.TruncateLongStrings);
                    proxy.Update("UPDATE `physicians` SET `physician_id` = @ID WHERE `physician_code` = @CODE");
                }
            }
        }
    }
}
