using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class WebPortalTests
{
    private readonly XLabSession s;

    public WebPortalTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>The lab is licensed for clients_ web portal clients, one unless told.</summary>
    private void LicenseClients(int clients_ = 1)
    {
        s.Scalar("UPDATE paramsys SET value = 'true' WHERE type = 'web_portal' AND `key` = 'web_portal'");
        s.Scalar($"UPDATE paramsys SET value = '{clients_}' WHERE type = 'web_portal' AND `key` = 'licenses'");
        ParamSysModel.ReadPersistent();
    }

    /// <summary>A client's id, name and address, in the boxes the Web Portal screen and Device Setup's xPortal tab both name so.</summary>
    internal static void FillClient(Control screen_, string id_, string name_)
    {
        screen_.Set("tb_ClientId", id_);
        screen_.Set("tb_ClientName", name_);
        screen_.Set("tb_ClientAddr1", "1 Main St");
        screen_.Set("tb_ClientCity", "Springfield");
        screen_.Set("tb_ClientState", "IL");
        screen_.Set("mtb_ClientZip", "62701");
    }

    /// <summary>Web Portal, Main Laboratory, New Client with an address (and what else the user sets), Save; returns the screen.</summary>
    private Control SaveNewClient(string id_, string name_, Action<Control> also_ = null) =>
        SaveNewClient(screen_ => { FillClient(screen_, id_, name_); also_?.Invoke(screen_); });

    /// <summary>Web Portal, Main Laboratory, New Client with what the user sets, Save; returns the screen.</summary>
    private Control SaveNewClient(Action<Control> set_)
    {
        s.OpenMenu("Web Portal");
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
            screen.Aim("btn_NewClient")();
            set_(screen);
            screen.Aim("btn_CLientSave")();
        });
        return screen;
    }

    private void DropClient(string id_)
    {
        s.Scalar($"DROP DATABASE IF EXISTS cl{id_}");
        s.Scalar($"DELETE FROM portal.clients WHERE client_id = '{id_}'");
    }

    [Fact]
    public void AClientIsAddedWithinTheLicenceCountAndNoneBeyondIt()
    {
        // The lab is licensed for one web portal client; the client database's script is the one
        // the portal's install leaves (setup.sh), which the start reads.
        LicenseClients();
        string id = "9" + new Random().Next(10000, 99999);
        try
        {
            s.OpenMenu("Web Portal");
            Control screen = s.Screen;
            s.Run(() =>
            {
                Assert.Equal("You have 1 Web Portal Client Licenses remaining", screen.Get<Label>("lbl_NoxPortal").Text);
                // The administrator chooses the facility first.
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
                screen.Press("btn_NewClient");
                Assert.Equal(string.Empty, screen.Get<TextBox>("tb_LicenseKey").Text);
                FillClient(screen, id, "Westside Clinic");
                screen.Press("btn_CLientSave");
                Assert.False(screen.Get<Button>("btn_NewClient").Enabled);
            });
            Assert.Equal("Westside Clinic,", s.Scalar($"SELECT CONCAT(Name, ',', IFNULL(License, '')) FROM xportalclient WHERE ClientId = '{id}'"));
            // Its database takes xLab's relationships, code as code and name as description, once each.
            Assert.Equal("C Child,O Other,S Self,SP Spouse", s.Scalar($"SELECT GROUP_CONCAT(CONCAT(Code, ' ', `Desc`) ORDER BY Code) FROM cl{id}.relationships"));
            Assert.Equal("0", s.Scalar("SELECT value FROM paramsys WHERE type = 'web_portal' AND `key` = 'licenses'"));

            // Opened again, no licence is left: a second client can't be started.
            s.OpenMenu("System Parameters");
            s.OpenMenu("Web Portal");
            s.Run(() =>
            {
                Assert.Equal("You have 0 Web Portal Client Licenses remaining", screen.Get<Label>("lbl_NoxPortal").Text);
                Assert.False(screen.Get<Button>("btn_NewClient").Enabled);
            });
        }
        finally
        {
            DropClient(id);
        }
    }

    [Fact]
    public void ASavedClientsRowOpensWithItsHostAndAChangeIsSaved()
    {
        LicenseClients();
        string id = "8" + new Random().Next(10000, 99999);
        // Three tests with a result each; the facility's order entry holds the first two.
        for (int i = 0; i < 3; i++)
            s.Scalar($"INSERT IGNORE INTO teststatic (ts_id, ts_code, ts_name, ts_primarycontainer) VALUES ({9831 + i}, 'WP{i}', 'Portal {i}', 101);"
                + $" INSERT IGNORE INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES ({9831 + i}, 'WPR{i}', 'Portal {i}', 1);"
                + $" INSERT IGNORE INTO xtsrs (xtsrs_id, x_ts, x_rs, x_order) VALUES ({9831 + i}, {9831 + i}, {9831 + i}, 1)");
        s.Scalar("INSERT INTO xoets (xoe_facility, xoe_tab, xoe_tscode, xoe_order) VALUES (1, 1, 'WP0', 1), (1, 1, 'WP1', 2)");
        try
        {
            Control screen = SaveNewClient(id, "Eastside Clinic");
            var grid = s.Run(() => screen.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_xPortalClient"));
            // The client's host is written with its parameters (the order/receive/collect defaults).
            Func<string, string> host = c_ => Convert.ToString(s.Scalar($"SELECT CONCAT(host_auto, ',', host_attributes & 3, ',', (SELECT COUNT(*) FROM hostparam WHERE param_host = host_id)) FROM hosts JOIN devices ON dev_id = host_devid JOIN xportalclient ON ClientUid = dev_guid WHERE ClientId = '{c_}'"));
            Assert.Equal("1,2,6", host(id));

            // The client's row opens its site properties with the host's settings; Interim is added.
            s.Run(() =>
            {
                grid.AimCell(grid.RowOf("Name", "Eastside Clinic"), grid.Cols["Name"].Index)();
                Assert.True(screen.Get<CheckBox>("ckb_HostAuto").Checked && screen.Get<CheckBox>("ckb_HostFinal").Checked);
                Assert.False(screen.Get<CheckBox>("ckb_HostInterim").Checked);
                screen.Aim("ckb_HostInterim")();
                screen.Aim("btn_CLientSave")();
            });
            Assert.Equal("1,3,6", host(id));
            // Its database holds its location's user and, as no physician is picked, no physician.
            Assert.Equal(id + ",0", Convert.ToString(s.Scalar($"SELECT CONCAT(GROUP_CONCAT(user_code), ',', (SELECT COUNT(*) FROM cl{id}.physicians)) FROM cl{id}.user")));

            // The seeded client 100 is a client like this one: its row opens with its host and takes
            // the change (its database's physician DOC1 gets a portal user from xLab's DOC1).
            s.Run(() =>
            {
                grid.AimCell(grid.RowOf("Name", "Client 100"), grid.Cols["Name"].Index)();
                Assert.False(screen.Get<CheckBox>("ckb_HostInterim").Checked);
                screen.Aim("ckb_HostInterim")();
                screen.Aim("btn_CLientSave")();
            });
            Assert.Equal("1,3,6", host("100"));

            // After the reads of a restart the client's compendium holds every test; Copy From
            // Facility links the facility's tests and Update stores their codes and their results'
            // codes. A third test of the facility is stored by the next Update, the
            // first two not again; no code is stored for an empty cell.
            string codes = $"SELECT CONCAT((SELECT GROUP_CONCAT(hxo_code ORDER BY hxo_code) FROM hxorder WHERE hxo_host = h.host_id), ';', (SELECT GROUP_CONCAT(hxr_code ORDER BY hxr_code) FROM hxresults WHERE hxr_host = h.host_id)) FROM hosts h JOIN devices ON dev_id = host_devid JOIN xportalclient ON ClientUid = dev_guid WHERE ClientId = '{id}'";
            foreach (string expected in new[] { "WP0,WP1;WPR0,WPR1", "WP0,WP1,WP2;WPR0,WPR1,WPR2" })
            {
                s.Run(() => { ResultsModel.ReadPersistent(); TestModel.ReadPersistent(); OETestModel.ReadPersistent(); PortalClientModel.ReadPersistent(); });
                s.OpenMenu("System Parameters");
                s.OpenMenu("Web Portal");
                s.Run(() =>
                {
                    screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
                    grid.AimCell(grid.RowOf("Name", "Eastside Clinic"), grid.Cols["Name"].Index)();
                    screen.Get<xWidgets.GenericComboBoxEx>("gcb_CopyFromFacility").Set(1);
                    screen.Aim("btn_CLientSave")();
                });
                Assert.Equal(expected, Convert.ToString(s.Scalar(codes)));
                s.Scalar("INSERT INTO xoets (xoe_facility, xoe_tab, xoe_tscode, xoe_order) VALUES (1, 1, 'WP2', 3)");
            }
        }
        finally
        {
            s.Scalar("DELETE FROM xoets WHERE xoe_tscode LIKE 'WP_'");
            DropClient(id);
        }
    }

    [Fact]
    public void AnUpdateAfterARestartAddsWhatXLabGainedAndWritesNothingTwice()
    {
        LicenseClients();
        string id = "7" + new Random().Next(10000, 99999);
        try
        {
            // Two races made in Race/Species, copied to a new client by its Save (which holds the
            // template's medications Aspirin and Metformin).
            s.OpenMenu("Race/Species");
            Control race = s.Screen;
            foreach (var (code, description) in new[] { ("WH", "White"), ("AS", "Asian") })
                s.Run(() => { race.Press("btn_AddNew"); race.Set("tb_Code", code); race.Set("tb_Description", description); race.Press("btn_Save"); });
            Control screen = SaveNewClient(id, "Northside Clinic");
            var grid = s.Run(() => screen.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_xPortalClient"));

            // xLab gains a medication and starts again: the client is read from its database.
            s.Scalar("INSERT INTO medication (pmed_name) VALUES ('Warfarin CEO')");
            s.Run(() =>
            {
                MedicationModel.ReadPersistent();
                ((System.Collections.IList)typeof(xLab.Common.WebPortalAccess.PortalClientsModel).GetField("Persistent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            });
            s.OpenMenu("System Parameters");
            s.OpenMenu("Web Portal");
            s.Run(() =>
            {
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
                grid.AimCell(grid.RowOf("Name", "Northside Clinic"), grid.Cols["Name"].Index)();
                screen.Aim("ckb_HostInterim")();
                screen.Aim("btn_CLientSave")();
                // The next New Client would keep Interim (it sets only Auto and Final).
                screen.Get<CheckBox>("ckb_HostInterim").Checked = false;
            });
            // Its races and relationships once each and the new medication.
            Assert.Equal("AS,WH;C,O,S,SP;Aspirin,Metformin,Warfarin CEO", Convert.ToString(s.Scalar($"SELECT CONCAT((SELECT GROUP_CONCAT(code ORDER BY code) FROM cl{id}.races), ';', (SELECT GROUP_CONCAT(Code ORDER BY Code) FROM cl{id}.relationships), ';', (SELECT GROUP_CONCAT(Name ORDER BY Name) FROM cl{id}.medications))")));
        }
        finally
        {
            s.Scalar("DELETE FROM racestatic WHERE sr_code IN ('WH', 'AS'); DELETE FROM medication WHERE pmed_name = 'Warfarin CEO'");
            s.Run(() => { RaceSpeciesModel.ReadPersistent(); MedicationModel.ReadPersistent(); });
            DropClient(id);
        }
    }

    [Fact]
    public void ANewClientWithNoLocationPickedIsTiedToTheLocationItsSaveMakesAndSentNoOtherSamples()
    {
        // Two samples collected an hour ago: one at client 100's location, one with no order location.
        LicenseClients();
        string id = "5" + new Random().Next(10000, 99999);
        s.Scalar("INSERT INTO samples (s_id, s_accno, s_visit, s_status, s_dtcollected, s_orderlocation) VALUES (9771, 'WL9771', 'VWL1', 'R', NOW() - INTERVAL 1 HOUR, 100), (9772, 'WL9772', 'VWL2', 'R', NOW() - INTERVAL 1 HOUR, NULL)");
        try
        {
            // No location is picked; the host date is set back a day, from which samples are sent.
            SaveNewClient(id, "HN Clinic", screen_ => screen_.Get<DateTimePicker>("dtp_Host").Value = DateTime.Now.AddDays(-1));
            // The client names the location its Save made, and its device's out list holds neither sample.
            string location = Convert.ToString(s.Scalar($"SELECT loc_id FROM locations WHERE loc_code = '{id}'"));
            Assert.Equal(location + ",0", Convert.ToString(s.Scalar($"SELECT CONCAT(IFNULL(location_id, 'NULL'), ',', (SELECT COUNT(*) FROM soutlist JOIN devices ON dev_id = so_devid WHERE dev_guid = ClientUid AND so_sid IN (9771, 9772))) FROM xportalclient WHERE ClientId = '{id}'")));
        }
        finally
        {
            s.Scalar("DELETE FROM soutlist WHERE so_sid IN (9771, 9772); DELETE FROM samples WHERE s_id IN (9771, 9772)");
            DropClient(id);
        }
    }

    [Fact]
    public void ANewClientAfterAPickedLocationAndOneTypedAfterTheSelectRowGetLocationsOfTheirOwn()
    {
        // Two locations of the lab with no portal client, 13816 HN Site and 13817 HN Annex.
        LicenseClients(3);
        s.Scalar("INSERT INTO locations (loc_id, loc_code, loc_name, loc_addr1, loc_city, loc_state, loc_zip, loc_facility, lastModified) VALUES (9816, '13816', 'HN Site', '2 Oak St', 'Springfield', 'IL', '62701', 1, NOW()), (9817, '13817', 'HN Annex', '3 Elm St', 'Springfield', 'IL', '62701', 1, NOW())");
        s.Run(() => LocationModel.ReadPersistent());
        // Each location of the test: the clients its id is the location_id of, and the client whose UID is its loc_guid.
        string links = "SELECT GROUP_CONCAT(loc_code, ':', IFNULL((SELECT GROUP_CONCAT(ClientId) FROM xportalclient WHERE location_id = loc_id), '-'), ':', IFNULL((SELECT ClientId FROM xportalclient WHERE ClientUid = loc_guid), '-') ORDER BY loc_code SEPARATOR ' ') FROM locations WHERE loc_code LIKE '1381_'";
        string[] boxes = { "tb_ClientId", "tb_ClientName", "tb_ClientAddr1", "tb_ClientAddr2", "tb_ClientCity", "tb_ClientState", "mtb_ClientZip" };
        try
        {
            // A: HN Site picked and saved (client 13816); then, in the same screen, 13818 typed with nothing picked.
            s.OpenMenu("Web Portal");
            Control screen = s.Screen;
            var loc = s.Run(() => screen.Get<xWidgets.LocationComboBoxEx>("lcb_Loc"));
            s.Run(() =>
            {
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
                screen.Aim("btn_NewClient")();
                loc.Set(9816);
                screen.Aim("btn_CLientSave")();
                screen.Aim("btn_NewClient")();
                FillClient(screen, "13818", "HN Clinic");
                screen.Aim("btn_CLientSave")();
            });
            Assert.Equal("13816:13816:13816 13817:-:- 13818:13818:13818", Convert.ToString(s.Scalar(links)));

            // B: HN Annex picked, then the list's first row, Select Location: the site boxes are emptied and
            // unlocked, and 13819 typed there gets a location of its own; HN Annex stays unlinked.
            s.Run(() =>
            {
                screen.Aim("btn_NewClient")();
                loc.Set(9817);
                loc.SelectedIndex = 0;
                // Each box's text (the zip's without its mask) and whether it is enabled.
                Assert.Equal("-2 :True :True :True :True :True :True :True", loc.Get() + string.Concat(boxes.Select(b_ => " " + screen.Get<Control>(b_).Text.Trim(' ', '-') + ":" + screen.Get<Control>(b_).Enabled)));
                FillClient(screen, "13819", "HN Typed");
                screen.Aim("btn_CLientSave")();
            });
            Assert.Equal("13816:13816:13816 13817:-:- 13818:13818:13818 13819:13819:13819", Convert.ToString(s.Scalar(links)));
        }
        finally
        {
            foreach (string id in new[] { "13816", "13818", "13819" })
                DropClient(id);
        }
    }

    [Fact]
    public void ABlankOrExistingClientIdIsRefusedAndTheNextIsSavedWithItsZipAsTyped()
    {
        LicenseClients();
        string[] boxes = { "tb_ClientId", "tb_ClientName", "tb_ClientAddr1", "tb_ClientCity", "tb_ClientState", "mtb_ClientZip" };
        try
        {
            s.OpenMenu("Web Portal");
            Control screen = s.Screen;
            // Client ID typed, Save: what the screen says, and the marks beside the site boxes.
            Func<string, string> save = id_ => s.Run(() =>
            {
                screen.Set("tb_ClientId", id_);
                screen.Aim("btn_CLientSave")();
                return screen.Get<Label>("lbl_SaveComplete").Text + ";" + string.Join(";", boxes.Select(b_ => screen.Error(b_)));
            });
            s.Run(() =>
            {
                screen.Get<xWidgets.GenericComboBoxEx>("gcb_Faciilities").Set(1);
                screen.Aim("btn_NewClient")();
                FillClient(screen, "", "HN NoId");
            });
            // Empty: refused, with no client or location of an empty code and the licence unused.
            Assert.Equal("Check for Errors;ClientId Cannot be blank;;;;;", save(""));
            Assert.Equal("0,0,1", Convert.ToString(s.Scalar("SELECT CONCAT((SELECT COUNT(*) FROM xportalclient WHERE ClientId = ''), ',', (SELECT COUNT(*) FROM locations WHERE loc_code = ''), ',', (SELECT value FROM paramsys WHERE type = 'web_portal' AND `key` = 'licenses'))")));
            // The seeded client's: refused; then a new one is saved, no mark left, the zip stored as typed before.
            Assert.Equal("Check for Errors;ClientId Already Exists, please try a different one;;;;;", save("100"));
            // (Save empties the name box before the label reads it: "Web Portal Client  Saved".)
            Assert.EndsWith(" Saved;;;;;;", save("13838"));
            Assert.Equal("62701-,62701-", Convert.ToString(s.Scalar("SELECT CONCAT(Zip, ',', loc_zip) FROM xportalclient JOIN locations ON loc_id = location_id WHERE ClientId = '13838'")));
        }
        finally
        {
            // An empty Client ID saved makes client "" and its database cl.
            foreach (string id in new[] { "", "13838" })
                DropClient(id);
        }
    }

    [Fact]
    public void ANewClientKeepsOnlyThePhysiciansOfTheLocationPickedLast()
    {
        // HP First has the seeded physician DOC1, HP Next has none.
        LicenseClients();
        s.Scalar("INSERT INTO locations (loc_id, loc_code, loc_name, loc_addr1, loc_city, loc_state, loc_zip, loc_facility, lastModified) VALUES (9826, '13826', 'HP First', '4 Ash St', 'Springfield', 'IL', '62701', 1, NOW()), (9827, '13827', 'HP Next', '5 Fir St', 'Springfield', 'IL', '62701', 1, NOW()); INSERT INTO phytolocs (docid, locId) VALUES (100, 9826)");
        s.Run(() => { LocationModel.ReadPersistent(); PhysicianModel.ReadPersistent(); });
        try
        {
            SaveNewClient(screen_ =>
            {
                var loc = screen_.Get<xWidgets.LocationComboBoxEx>("lcb_Loc");
                loc.Set(9826);
                loc.Set(9827);
            });
            // The client's database holds no physician.
            Assert.Equal("0", Convert.ToString(s.Scalar("SELECT COUNT(*) FROM cl13827.physicians")));
        }
        finally
        {
            s.Scalar("DELETE FROM phytolocs WHERE locId = 9826");
            s.Run(() => PhysicianModel.ReadPersistent());
            DropClient("13827");
        }
    }

    [Fact]
    public void PortalClientsListEachClientByItsWebPortalName()
    {
        // The seeded client 100 and a client made by New Client (which has no facility of its
        // code) are named as the Web Portal screen saved them.
        LicenseClients();
        string id = "6" + new Random().Next(10000, 99999);
        try
        {
            SaveNewClient(id, "HN Clinic");
            s.Scalar($"UPDATE cl{id}.param SET VALUE = 'Y' WHERE module_name = 'system_settings' AND NAME = 'carrymeds'");
            s.OpenMenu("Portal Clients");
            Control screen = s.Screen;
            Assert.Empty(Boxes.CloseMessages(s));
            // Each one's six settings, from its own database, show in the selected row's detail grid.
            foreach (var (name, carrymeds) in new[] { ("Client 100", "N"), ("HN Clinic", "Y") })
                s.Run(() =>
                {
                    var grid = screen.Get<C1.Win.C1FlexGrid.C1FlexGrid>("fg_SysParams");
                    grid.Row = grid.RowOf("Client Name", name);
                    grid.Refresh();
                    var detail = grid.Controls.OfType<C1.Win.C1FlexGrid.C1FlexGridRowDetail>().Single();
                    Assert.Equal($"Require insurance based on billing type N; Require at least one ICD per test order N; Carry forward previous medications {carrymeds}; Carry forward previous insurance N; Prevent manual entry of Record Numbers N; Enable usage of Encounters/Visits Y",
                        string.Join("; ", Enumerable.Range(detail.Rows.Fixed, detail.Rows.Count - detail.Rows.Fixed).Select(r => detail[r, "Parameter"] + " " + detail[r, "VALUE"])));
                });
        }
        finally
        {
            DropClient(id);
        }
    }

    // Issue 96 find 67 (mended before): a new client's Save reads the required-field defaults' rows.

    [Fact]
    public void ANewClientTakesTheRequiredFieldDefaultsListedForNewClients()
    {
        LicenseClients();
        string id = "7" + new Random().Next(10000, 99999);
        s.Scalar("INSERT INTO xportalrequireddefault (fdto, field_description, ftag, fdefault, frequired, fvisible, fid) VALUES ('Patient', 'Middle Name', 'pt_mi', 'X', 1, 1, 9)");
        try
        {
            SaveNewClient(id, "Northside Clinic");
            Assert.Equal("Patient pt_mi X", s.Scalar($"SELECT CONCAT_WS(' ', fdto, ftag, fdefault) FROM cl{id}.requiredfields WHERE ftag = 'pt_mi'"));
        }
        finally
        {
            s.Scalar("DELETE FROM xportalrequireddefault WHERE ftag = 'pt_mi'");
            DropClient(id);
        }
    }
}
