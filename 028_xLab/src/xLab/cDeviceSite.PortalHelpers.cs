/*
 * Reads and writes the xPortal client and compendium tables, and addresses the portal messages
 * sent to those clients. Each database method opens its own MySqlClientProxy inside a using block,
 * so nothing is held between calls. The write methods choose insert or update by checking whether
 * idx is -1, and they copy the new key back into the object they were given. Compendium rows point
 * to their client through clientUid, so a client's ClientUid must be set before its compendium is
 * saved or read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLabShared;
using xLab.Common;

namespace xLab
{
    public partial class cDeviceSite
    {
        /// <summary>
        /// The xPortal tab's clients (xportalclient) and their compendium (xportalclientcompendium)
        /// as xPortalClient/xPortalCompendium. Nested, because xLab.Common.xPortalHelper serves the
        /// other screens with PortalClientDto lists under the same name.
        /// </summary>
        private class xPortalHelper
        {
            /// <summary>
            /// Returns every client sorted by Name, or an empty list when the table is empty. idx,
            /// Physician and Attributes are read through .Value, so each row must hold a value in
            /// those columns.
            /// </summary>
            public List<xPortalClient> ReadxPortalClients()
            {
                var clients = new List<xPortalClient>();
                using (var dbSQL = new MySqlClientProxy())
                    foreach (DataRow dr in dbSQL.DtQuery("Select * From xportalclient Order By Name").Rows)
                        clients.Add(new xPortalClient
                        {
                            idx = dr.ToInt("idx", true).Value, ClientId = dr.ToDbString("ClientId"), ServerUid = dr.ToDbString("ServerUid"),
                            ClientUid = dr.ToDbString("ClientUid"), Name = dr.ToDbString("Name"), Addr1 = dr.ToDbString("Addr1"),
                            Addr2 = dr.ToDbString("Addr2"), City = dr.ToDbString("City"), State = dr.ToDbString("State"), Zip = dr.ToDbString("Zip"),
                            InstDT = dr.DbToDateTime("InstDT"), License = dr.ToDbString("License"), LicenseExp = dr.DbToDateTime("LicenseExp"),
                            Physician = dr.ToInt("Physician", true).Value, Attributes = dr.ToInt("Attributes", true).Value
                        });
                return clients;
            }

            public List<xPortalCompendium> ReadxPortalCompendium(string clientUid_)
            {
                var compendium = new List<xPortalCompendium>();
                using (var dbSQL = new MySqlClientProxy())
                    foreach (DataRow dr in dbSQL.DtQuery("Select * From xportalclientcompendium Where clientUid = " + dbSQL.SetAndAdd("@Uid", clientUid_) + " Order By `order`").Rows)
                        compendium.Add(new xPortalCompendium { idx = dr.ToInt("idx", true).Value, clientUid = dr.ToDbString("clientUid"), testid = dr.ToInt("testid", true).Value, order = dr.ToInt("order", true).Value });
                return compendium;
            }

            /// <summary>
            /// Returns true when at least one row has this ClientId, so a duplicate ClientId also
            /// counts as existing.
            /// </summary>
            public bool xClientIdExists(string clientId_)
            {
                using (var dbSQL = new MySqlClientProxy())
                    return dbSQL.DtQuery("Select idx From xportalclient Where ClientId = " + dbSQL.SetAndAdd("@Id", clientId_)).Rows.Count > 0;
            }

            public void WritexPortalClient(xPortalClient client_)
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // One SET clause serves both the insert and the update. SetAndAdd registers
                    // each value as a named parameter and returns its placeholder. The
                    // lastmodified column is set from the server clock through Now().
                    string set = " Set ClientId = " + dbSQL.SetAndAdd("@ClientId", client_.ClientId) + ", ServerUid = " + dbSQL.SetAndAdd("@ServerUid", client_.ServerUid)
                        + ", ClientUid = " + dbSQL.SetAndAdd("@ClientUid", client_.ClientUid) + ", Name = " + dbSQL.SetAndAdd("@Name", client_.Name)
                        + ", Addr1 = " + dbSQL.SetAndAdd("@Addr1", client_.Addr1) + ", Addr2 = " + dbSQL.SetAndAdd("@Addr2", client_.Addr2)
                        + ", City = " + dbSQL.SetAndAdd("@City", client_.City) + ", State = " + dbSQL.SetAndAdd("@State", client_.State) + ", Zip = " + dbSQL.SetAndAdd("@Zip", client_.Zip)
                        + ", InstDT = " + dbSQL.SetAndAdd("@InstDT", client_.InstDT) + ", License = " + dbSQL.SetAndAdd("@License", client_.License)
                        + ", LicenseExp = " + dbSQL.SetAndAdd("@LicenseExp", client_.LicenseExp) + ", Physician = " + dbSQL.SetAndAdd("@Physician", client_.Physician)
                        + ", Attributes = " + dbSQL.SetAndAdd("@Attributes", client_.Attributes) + ", lastmodified = Now()";
                    // An idx of -1 marks a client that has never been saved. For example, a new
                    // client with idx -1 is inserted, and the returned key (say 42) is stored back
                    // in client_.idx. Saving the same object a second time then updates row 42
                    // instead of inserting a duplicate.
                    if (client_.idx == -1)
                        client_.idx = dbSQL.Insert("Insert Into xportalclient" + set);
                    else
                        dbSQL.Update("Update xportalclient" + set + " Where idx = " + dbSQL.SetAndAdd("@Idx", client_.idx));
                }
            }

            public void WritexPortalCompendium(List<xPortalCompendium> compendium_)
            {
                using (var dbSQL = new MySqlClientProxy())
                    foreach (xPortalCompendium pc in compendium_)
                    {
                        // Every row adds the same parameter names (@Uid, @Test, @Order, @Idx), so
                        // the previous row's parameters are cleared first.
                        dbSQL.ClearParameters();
                        string set = " Set clientUid = " + dbSQL.SetAndAdd("@Uid", pc.clientUid) + ", testid = " + dbSQL.SetAndAdd("@Test", pc.testid) + ", `order` = " + dbSQL.SetAndAdd("@Order", pc.order);
                        // Rows go through the same -1 test as clients. Entries left out of the
                        // list are not deleted; they stay in the table unchanged.
                        if (pc.idx == -1)
                            pc.idx = dbSQL.Insert("Insert Into xportalclientcompendium" + set);
                        else
                            dbSQL.Update("Update xportalclientcompendium" + set + " Where idx = " + dbSQL.SetAndAdd("@Idx", pc.idx));
                    }
            }
        }

        /// <summary>
        /// Addresses the messages the xPortal tab queues for a client: each gets its own message
        /// uid and goes from this lab (or the given server) to the client's uid.
        /// </summary>
        private class BuildCompendium
        {
            /// <summary>
            /// Changes the init_ it is given and returns that same instance. Each call creates a
            /// new MessageUid. The recipient is copied from init_.ClientUid, so ClientUid must be
            /// set before this call. Guid.Parse throws if xLabGUID is not in GUID format.
            /// </summary>
            public xwmWebPortalInit CreateWebInit(xwmWebPortalInit init_)
            {
                init_.MessageUid = Guid.NewGuid();
                init_.SendingEntityUid = Guid.Parse(GlobalData.Instance.xLabGUID);
                init_.RecipientEntityUid = init_.ClientUid;
                return init_;
            }

            public xwmInfoResponse CreateCompendium(string clientUid_, string serverUid_)
            {
                // Both uids go through Guid.Parse, which throws ArgumentNullException for null and
                // FormatException for a malformed string.
                return new xwmInfoResponse { MessageUid = Guid.NewGuid(), SendingEntityUid = Guid.Parse(serverUid_), RecipientEntityUid = Guid.Parse(clientUid_) };
            }
        }
    }
}
