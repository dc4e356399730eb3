using System.Collections.Generic;

namespace xLab.Common
{
    /// <summary>
    /// The web-portal clients as the screens see them: all of them, read again into the
    /// PortalClientModel cache, and the one of the cache that serves a facility (null when the
    /// facility has none).
    /// </summary>
    public class xPortalHelper
    {
        public List<PortalClientDto> ReadxPortalClients()
        {
            return PortalClientModel.ReadPersistent();
        }

        public PortalClientDto GetFacilityClient(FacilityDto facility_)
        {
            return facility_ == null ? null : PortalClientModel.Persistent.Find(p => p.facility == facility_.fid);
        }

        /// <summary>
        /// Gives the patient its new MRN in the database of every web-portal client (its
        /// patient, visit and sample rows carry the MRN, so the patient's samples_ need no look-up).
        /// </summary>
        public void ChangeMrn(string oldMrn_, string newMrn_, List<SampleDto> samples_)
        {
            foreach (var client in PortalClientModel.Persistent)
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy(client.clientDb))
                {
                    foreach (var table in new[] { "patient", "visit", "sample" })
                    {
                        dbSQL.ClearParameters();
                        dbSQL.Update("Update " + table + " Set Patient_mrn = " + dbSQL.SetAndAdd("@New", newMrn_, dbSQL) + " Where Patient_mrn = " + dbSQL.SetAndAdd("@Old", oldMrn_, dbSQL));
                    }
                }
            }
        }
    }
}
