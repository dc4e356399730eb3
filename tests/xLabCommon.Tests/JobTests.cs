/*
 * Integration tests that drive the shared model layer against a real database provided by the
 * XLabCommonDb fixture. Most tests seed rows with raw SQL through m_Db.Scalar. They then call a
 * model's ReadPersistent or InsertOrUpdate and check either the model's static cache or the table
 * itself. The caches are static and shared by every test in the "db" collection, so tests that add
 * rows a cache would hold delete them in a finally block and call ReadPersistent again. That
 * restores the cache for the tests that follow. A few tests also set process-wide state, such as
 * QSCommonEnv's user, group and current user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using xLab.Enums;
using xLabShared;
using Xunit;

/// <summary>
/// xUnit does not run the tests of one collection in parallel, so no other test reloads or changes
/// the static model caches while one of these tests is working with them.
/// </summary>
[Collection("db")]
public class JobTests
{
    /// <summary>
    /// Fixture for the test database: Scalar runs SQL text, sometimes several statements at once,
    /// and returns one value; NewPatient seeds a saved patient chain; Name and Folder give the
    /// database name and a scratch folder.
    /// </summary>
    private readonly XLabCommonDb m_Db;

    /// <summary>
    /// xUnit passes the shared fixture to each test instance.
    /// </summary>
    public JobTests(XLabCommonDb db_)
    {
        m_Db = db_;
    }

    [Fact]
    public void CachedTablesLoad()
    {
        // ReadAllPersistent ran in the fixture, as at start; no model logged an error.
        Assert.True(m_Db.StartErrors == "", m_Db.StartErrors);
        Assert.Contains(UserModel.Persistent, u => u.ucode == "ADMIN");
        Assert.Contains(FacilityModel.Persistent, f => f.fid == 1);
        Assert.Contains(SysParamsModel.Persistent, s => s.sys_key == "DateFormat");
        // GetModelFunc returns a delegate for a cache key; for the USER key, calling it returns an
        // object that is cast to the user list and searched.
        Assert.Contains((System.Collections.Generic.List<UserDto>)BuildPersistent.GetModelFunc(kvPersistent.USER)(), u => u.ucode == "ADMIN");
    }

    [Fact]
    public void EditedFormulaIsReadAgainThroughItsKey()
    {
        // The doubled single quotes escape quotes in SQL, so the stored formula is Result('GLU') *
        // 2, the text the next assertion expects.
        m_Db.Scalar("INSERT INTO calcustatic (calc_rsid, calc_calc) VALUES (501, 'Result(''GLU'') * 2')");
        BuildPersistent.GetModelFunc(kvPersistent.CALCULATED)();
        Assert.Equal("Result('GLU') * 2", CalculatedModel.FromRsid(501).calc_calc);
        // The row changes behind the cache, so the assertion after the reload through the
        // CALCULATED key fails if FromRsid(501) still returns the old formula.
        m_Db.Scalar("UPDATE calcustatic SET calc_calc = 'Result(''GLU'') * 3' WHERE calc_rsid = 501");
        BuildPersistent.GetModelFunc(kvPersistent.CALCULATED)();
        Assert.Equal("Result('GLU') * 3", CalculatedModel.FromRsid(501).calc_calc);
    }

    [Fact]
    public void AlphaCodesReadAgainPastACrossRefWhoseCodeIsGone()
    {
        // Result 501 has the code POS, and a cross-ref to code 72, which no longer exists.
        m_Db.Scalar("INSERT INTO alpharesultstatic (ars_id, ars_code, ars_desc) VALUES (71, 'POS', 'Positive'); INSERT INTO xrsars (x_rsid, x_arsid) VALUES (501, 71), (501, 72)");
        // Loading twice makes the second load run over a filled cache that includes the cross-ref
        // to the missing code 72. The Single checks need exactly one code for result 501 and one
        // POS row, so a reload must neither repeat rows nor fail on the dangling link.
        AlphaResultsModel.ReadPersistent();
        AlphaResultsModel.ReadPersistent();
        Assert.Equal("POS", Assert.Single(AlphaResultsModel.ViewFromRsid(501)).ars_code);
        Assert.Single(AlphaStaticModel.Persistent, a => a.ars_code == "POS");
    }

    [Fact]
    public void InstrumentsHostsAndReportPrintersLoadWhenTheirDeviceIsNotCached()
    {
        // Device 9901 has no devices row, so the device cache does not hold it.
        m_Db.Scalar("INSERT INTO instruments (inst_id, inst_devid) VALUES (901, 9901)");
        m_Db.Scalar("INSERT INTO hosts (host_id, host_devid, host_dir, host_type) VALUES (90, 9901, 0, 0)");
        m_Db.Scalar("INSERT INTO reportprinters (rpd_id, rpd_devid) VALUES (901, 9901)");
        // The finally block deletes the three rows and reloads all four caches even when an
        // assertion throws, so later tests never see device 9901's instrument, host or printer.
        try
        {
            Assert.Contains(InstrumentModel.ReadPersistent(), i => i.inst_id == 901);
            Assert.Contains(HostModel.ReadPersistent(), h => h.host_id == 90);
            Assert.Contains(ReportPrinterModel.ReadPersistent(), p => p.rpd_id == 901);
            // The portal clients look up their hosts by device guid.
            Assert.Contains(PortalClientModel.ReadPersistent(), c => c.host != null);
        }
        finally
        {
            m_Db.Scalar("DELETE FROM instruments WHERE inst_id = 901");
            m_Db.Scalar("DELETE FROM hosts WHERE host_id = 90");
            m_Db.Scalar("DELETE FROM reportprinters WHERE rpd_id = 901");
            InstrumentModel.ReadPersistent();
            HostModel.ReadPersistent();
            ReportPrinterModel.ReadPersistent();
            PortalClientModel.ReadPersistent();
        }
    }

    [Fact]
    public void LocationListHandedOutKeepsItsRowsWhenTheCacheReloads()
    {
        // ReadPersistent returns the list it loaded. The test keeps that list, reloads, and
        // expects the same count, so a reload must not clear or refill a list object it has
        // already handed out.
        var before = LocationModel.ReadPersistent();
        int count = before.Count;
        Assert.NotEqual(0, count);
        LocationModel.ReadPersistent();
        Assert.Equal(count, before.Count);
    }

    [Fact]
    public void MicroWorkstationWithoutTestsLoadsWithNone()
    {
        // A workstation with no linked tests or results must load with empty lists rather than
        // null, because Assert.Empty throws on null.
        m_Db.Scalar("INSERT INTO m_workstations (w_code, w_name) VALUES ('MWLOAD', 'Micro bench')");
        MicroWorkstationDto ws = Assert.Single(MicroWorkstationModel.ReadPersistent(), w => w.Code == "MWLOAD");
        Assert.Empty(ws.testlist);
        Assert.Empty(ws.resultList);
    }

    [Fact]
    public void NewMicroWorkstationSavedTwiceIsOneRowWithItsResult()
    {
        // New on both the workstation and its result tells InsertOrUpdate to insert. The same
        // object is saved twice and the COUNT must stay 1, so the first save has to leave the
        // objects in a state the second save updates rather than inserts again.
        var ws = new MicroWorkstationDto { Code = "MWSAVE", Name = "Micro save", Status = eStatus.New };
        ws.resultList.Add(new MicroWorkstationResultsDto { ResultId = 501, Status = eStatus.New });
        Assert.True(MicroWorkstationModel.InsertOrUpdate(ws));
        Assert.True(MicroWorkstationModel.InsertOrUpdate(ws));

        Assert.Equal(1, Convert.ToInt32(m_Db.Scalar("SELECT COUNT(*) FROM m_workstations WHERE w_code = 'MWSAVE'")));
        Assert.Equal(501, ws.resultList[0].ResultId);
        // The result's Id must equal the x_id of its m_xwsres row for this workstation and result
        // 501, so the save writes the generated ids back into both DTOs.
        Assert.Equal(ws.resultList[0].Id, Convert.ToInt32(m_Db.Scalar($"SELECT x_id FROM m_xwsres WHERE x_wid = {ws.Id} AND x_rsid = 501")));
    }

    [Fact]
    public void DeltaRangesReadAgainAreNotRepeated()
    {
        // One delta range for result 501 and facility 1. After two reloads ReadDeltaRanges must
        // return exactly one range, so reloading replaces ranges instead of appending them.
        m_Db.Scalar("INSERT INTO deltarng (delta_rsid, delta_rnga, delta_typea, delta_facility) VALUES (501, 10, '%', 1)");
        ResultsModel.ReadPersistent();
        ResultsModel.ReadPersistent();
        Assert.Single(ResultsModel.ReadDeltaRanges(501, 1));
    }

    [Fact]
    public void UserLogsInWithTheRightsOfItsGroup()
    {
        // SetPermissions works from mUID and mGroup, so both are set from the ADMIN user before it
        // is called.
        UserDto user = UserModel.ReadUser("ADMIN");
        QSCommonEnv.mUID = user.UID;
        QSCommonEnv.mGroup = user.ugroup;
        QSCommonEnv.SetPermissions();

        // Group 1 is the group the seeded ADMIN user is expected to belong to, so its xgrptomenu
        // row count must equal both the loaded menu table and the user's Menues.
        Assert.Equal(Convert.ToInt32(m_Db.Scalar("SELECT COUNT(*) FROM xgrptomenu WHERE x_grp = 1")), QSCommonEnv.mMenu.Rows.Count);
        Assert.Equal(user.Menues.Count, QSCommonEnv.mMenu.Rows.Count);
        // QSCommonEnv and xLabShared.GlobalData are one store.
        Assert.Same(QSCommonEnv.mMenu, GlobalData.Instance.mMenu);
        Assert.True(UserModel.IsSuperUser(user.UID));
    }

    [Fact]
    public void MenuRowsReadBack()
    {
        var menu = MenuModel.ReadPersistent();
        Assert.Equal(Convert.ToInt32(m_Db.Scalar("SELECT COUNT(*) FROM mainmenu")), menu.Count);
        // LIMIT 1 picks some child row (m_Parent not 0), checking that submenu rows are read back
        // and not only top-level entries.
        Assert.Contains(menu, m => m.m_Item == (string)m_Db.Scalar("SELECT m_Item FROM mainmenu WHERE m_Parent <> 0 LIMIT 1"));
    }

    [Fact]
    public void SavedGeneReadsBackIntoTheCache()
    {
        // The cache is reloaded before Persistent is searched, so the assertion holds whether or
        // not InsertOrUpdate also adds the gene to the cache.
        Assert.True(GeneModel.InsertOrUpdate(new System.Collections.Generic.List<GeneDto> { new GeneDto { name = "BRCA1", cpt = "81162" } }));
        GeneModel.ReadPersistent();
        Assert.Contains(GeneModel.Persistent, g => g.name == "BRCA1" && g.cpt == "81162");
    }

    [Fact]
    public void CommentSavedAndEditedIsMarkedSaved()
    {
        // The comment's Status is how a caller tells a saved comment from one the database did not take.
        var comment = new CommentDto { cmt_code = "CMTSAVE", cmt_cmt = "Hemolysed", cmt_type = CommType.ctGeneral };
        CommentModel.InsertOrUpdate(comment);
        Assert.Equal(eStatus.None, comment.Status);
        comment.cmt_cmt = "Lipemic";
        // Setting Updated makes the second call write the edit; the final query checks the stored
        // text itself, not just the Status.
        comment.Status = eStatus.Updated;
        CommentModel.InsertOrUpdate(comment);
        Assert.Equal(eStatus.None, comment.Status);
        Assert.Equal("Lipemic", m_Db.Scalar("SELECT cmt_cmt FROM comments WHERE cmt_code = 'CMTSAVE'"));
    }

    [Fact]
    public void GroupMadeOnTheUserGroupsScreenIsCachedWhenSavedThroughTheModel()
    {
        // The User Groups screen writes its rows itself, so the group cache does not hold this one.
        m_Db.Scalar("INSERT INTO `groups` (grp_id, grp_name) VALUES (71, 'Night shift')");
        // Any child menu id will do; it becomes the group's single menu link.
        int menu = Convert.ToInt32(m_Db.Scalar("SELECT m_ID FROM mainmenu WHERE m_Parent <> 0 LIMIT 1"));
        // EDIT treats the group as already stored. After the save, GroupModel.Status must show no
        // database error and the group must be OK. FromId(71) must return this same object, so the
        // save puts it into the cache, and exactly one xgrptomenu row is written.
        var group = new GroupDto { grp_id = 71, grp_name = "Night shift", Status = eStatus.EDIT };
        group.GroupToMenu.Add(new GroupToMenuDto { x_menu = menu });

        GroupModel.InsertOrUpdate(group);

        Assert.Equal(eDbStatus.None, GroupModel.Status.Status);
        Assert.Equal(eStatus.OK, group.Status);
        Assert.Same(group, GroupModel.FromId(71));
        Assert.Equal(1L, Convert.ToInt64(m_Db.Scalar("SELECT COUNT(*) FROM xgrptomenu WHERE x_grp = 71")));
    }

    [Fact]
    public void PatientVisitSampleAndOrderSaveAndReadBack()
    {
        // NewPatient seeds one visit, one sample and one order for XLabCommonDb.TestId under the
        // given MRN and accession number, and returns the saved DTO. The name, birth date, visit
        // id and policy checked below come from that seed.
        PatientDto saved = m_Db.NewPatient("MRN-SAVE", "ACC-SAVE");
        // eModelFlags.All loads the nested visits, samples and orders that the Single assertions
        // walk down.
        PatientDto read = PatientModel.Read("MRN-SAVE", ePatientRead.Mrn, eModelFlags.All);

        Assert.Equal("Doe", read.pt_lname);
        Assert.Equal(new DateTime(1970, 5, 6), read.pt_dob);
        VisitDto visit = Assert.Single(read.Visits);
        Assert.Equal("V-MRN-SAVE", visit.v_id);
        Assert.Equal("B12", visit.insurance.vins_ppolicy);
        SampleDto sample = Assert.Single(visit.Samples);
        Assert.Equal("ACC-SAVE", sample.s_accno);
        OrderDto order = Assert.Single(sample.SampleOrders);
        Assert.Equal(XLabCommonDb.TestId, order.o_testid);
        // The order read back must carry the id that NewPatient wrote into the saved chain.
        Assert.Equal(saved.Visits[0].Samples[0].SampleOrders[0].o_id, order.o_id);
        // The same patient found through its sample.
        Assert.Equal("MRN-SAVE", PatientModel.Read(sample.s_id, ePatientRead.SampleId).pt_mrn);
    }

    [Fact]
    public void IcdAddedToASavedOrderIsRemovedByTheNextSave()
    {
        SampleDto sample = m_Db.NewPatient("MRN-ICD", "ACC-ICD").Visits[0].Samples[0];
        OrderDto order = sample.SampleOrders[0];
        // Order entry adds a code to the saved order and saves; then the code is removed again and
        // the sample saved once more, without reading it back in between.
        order.ICDlist.Add(new OrderIcdDto { x_oid = order.o_id, x_icd = "R51" });
        // Marking the sample Update makes InsertOrUpdate save it together with its orders; a
        // result above zero means the save went through.
        sample.Status = eStatus.Update;
        Assert.True(SampleModel.InsertOrUpdate(sample) > 0);
        Assert.Equal(1L, Convert.ToInt64(m_Db.Scalar($"SELECT COUNT(*) FROM xordtoicd WHERE x_oid = {order.o_id}")));
        // Only the ICD entry left by the first save is marked Delete. Its xordtoicd row must then
        // be gone, so the first save must leave that entry able to find its row.
        order.ICDlist[0].Status = eStatus.Delete;
        sample.Status = eStatus.Update;
        Assert.True(SampleModel.InsertOrUpdate(sample) > 0);
        Assert.Equal(0L, Convert.ToInt64(m_Db.Scalar($"SELECT COUNT(*) FROM xordtoicd WHERE x_oid = {order.o_id}")));
    }

    [Fact]
    public void SampleIcdSavedTwiceIsStoredOnce()
    {
        SampleDto sample = m_Db.NewPatient("MRN-ICD", "ACC-ICD").Visits[0].Samples[0];
        // The ICD entry gets no Status. Saving the sample's ICD list twice must still leave one
        // xsamptoicd row, so the second save does not insert the entry again.
        sample.sampleIcds.Add(new SampleIcdDto { x_icd = "E11.9", x_seq = 0 });
        Assert.True(SampleIcdModel.InsertOrUpdate(sample));
        Assert.True(SampleIcdModel.InsertOrUpdate(sample));
        // COUNT(*) is compared with 1L without conversion, so Scalar returns it as a long.
        Assert.Equal(1L, m_Db.Scalar($"SELECT COUNT(*) FROM xsamptoicd WHERE x_sid = {sample.s_id}"));
    }

    [Fact]
    public void ReportRendersToFile()
    {
        m_Db.NewPatient("MRN-RPT", "ACC-RPT");
        PatientDto patient = PatientModel.Read("ACC-RPT", ePatientRead.SampleAccno, eModelFlags.All);

        using (Stream report = new RenderReport().renderSeparateReports(patient, -1, RReportType.Final))
        {
            string file = Path.Combine(m_Db.Folder, "report.pdf");
            // StreamToFile writes the report into the fixture's Folder. Reading it back as ASCII
            // lets the test check the %PDF header and find the accession number and patient name
            // as plain text.
            APFileIO.StreamToFile(report, m_Db.Folder, "report.pdf");
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("ACC-RPT", pdf);
            Assert.Contains("Doe", pdf);
        }
    }

    [Fact]
    public void StreamPrintedOnARemotePrinterIsQueuedWithItsPdf()
    {
        // A device and an online report printer on it are added, and both caches are reloaded so
        // that ReadPrinterByDevId can find the printer.
        m_Db.Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (9601, 'RRPT', 'Remote printer', '{5c4b3a29-1807-4f6e-9d8c-7b6a5f4e3d2c}', 7, 1, 2, 1)");
        m_Db.Scalar("INSERT INTO reportprinters (rpd_id, rpd_devid, rpd_online) VALUES (9601, 9601, 1)");
        DeviceModel.ReadPersistent();
        ReportPrinterModel.ReadPersistent();
        byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 report");

        // printStream queues the stream for that printer and returns the queued row; the row's
        // source UID is used to read it back from dsqueue.
        FenriliaDto queued = new OutputHelper(Guid.NewGuid().ToString()).printStream(new MemoryStream(pdf), ReportPrinterModel.ReadPrinterByDevId(9601), xLab.Common.FENRILIAMessageType.PrintSampleReport);

        // The queued row holds the wire message for the data server, which carries the PDF.
        byte[] data = FenriliaModel.FromQuery($"SELECT * FROM dsqueue WHERE fenrilia_sourceUID = '{queued.fenrilia_sourceUID}'", true).fenrilia_data;
        // The queued bytes are parsed as a Results wire message starting HeaderSize bytes in, and
        // its BinaryBlob must equal the PDF bytes exactly.
        var message = (xwmResults)xWireMessageBase.Deserialize(kvMessageType.Results, new PacketBuffer(data, prineTia.Global.xWireFormat.HeaderSize, false));
        Assert.Equal(pdf, message.BinaryBlob);
    }

    /// <summary>A web portal client's database, made from the template as the Web Portal screen makes it.</summary>
    private string NewPortalClientDb(string suffix_)
    {
        // The fixture's database name plus a suffix gives each test its own client database, which
        // that test drops in its finally block.
        string client = m_Db.Name + suffix_;
        m_Db.Scalar($"CREATE DATABASE {client}");
        // The template SQL is fed to the mariadb command-line client through bash. WaitForExit
        // blocks until the load ends, so the tables exist before the caller uses them.
        using (var p = Process.Start(new ProcessStartInfo("bash", $"-c \"mariadb -h 127.0.0.1 -u xlab -pxlab {client} < '{Path.Combine(TestDatabase.Root, "db", "portal_client.sql")}'\"") { UseShellExecute = false }))
            p.WaitForExit();
        return client;
    }

    [Fact]
    public void PortalUsersMadeAgainKeepTheirChosenPasswordAndNewOnesGetTheDefault()
    {
        string client = NewPortalClientDb("_cl");
        m_Db.Scalar("INSERT INTO physicians (doc_code, doc_fname, doc_lname) VALUES ('PUDOC', 'Ann', 'Lee')");
        try
        {
            // Three kinds of user are made for one client: a sales rep from a DTO, the physician
            // seeded as PUDOC, and a location by the code PULOC.
            var rep = new SalesRepDto { code = "PUREP", firstname = "Rita", lastname = "Rep" };
            // New sales rep, physician and location users get the first-login default, #code#.
            var users = new List<WebPortalUserExt> { PortalUserModel.CreateOrUpdateSalesRepUser(rep, client), PortalUserModel.CreateOrUdatePhysicianUser("PUDOC", client), PortalUserModel.CreateOrUpdateLocationUser("PULOC", client) };
            // The user code is the failure message, so a failure names the user whose default did
            // not match.
            Assert.All(users, u => Assert.True(PasswordHash.ValidatePassword("#" + u.user_code + "#", u.password), u.user_code));
            Assert.True(PortalUserModel.InsertOrUpdate(client, users));
            // Each then chooses a password on the portal; made again, the user keeps it.
            m_Db.Scalar($"UPDATE {client}.user SET password = '{PasswordHash.HashPassword("chosen")}' WHERE user_code LIKE 'PU%'");
            // Making the users again must find their stored rows, so each must come back with the
            // chosen hash rather than a fresh #code# default.
            foreach (WebPortalUserExt again in new[] { PortalUserModel.CreateOrUpdateSalesRepUser(rep, client), PortalUserModel.CreateOrUdatePhysicianUser("PUDOC", client), PortalUserModel.CreateOrUpdateLocationUser("PULOC", client) })
                Assert.True(PasswordHash.ValidatePassword("chosen", again.password), again.user_code);
        }
        finally
        {
            m_Db.Scalar($"DROP DATABASE {client}");
            m_Db.Scalar("DELETE FROM physicians WHERE doc_code = 'PUDOC'");
        }
    }

    [Fact]
    public void PhysicianAddedOnThePortalGetsAPortalUserOfItsCode()
    {
        // The portal's Physicians page adds a physician that xLab's physicians table does not hold.
        string client = NewPortalClientDb("_cp");
        m_Db.Scalar($"INSERT INTO {client}.physicians (Physician_code, Physician_upin, Physician_lname, Physician_fname) VALUES ('PORTALDOC', 'NPIPD', 'Portal', 'Added')");
        try
        {
            // This physician exists only in the client database, yet the user made for it must
            // carry PORTALDOC as both code and username and the #PORTALDOC# default password.
            WebPortalUserExt user = PortalUserModel.CreateOrUdatePhysicianUser("PORTALDOC", client);
            Assert.Equal("PORTALDOC PORTALDOC", user.user_code + " " + user.username);
            Assert.True(PasswordHash.ValidatePassword("#PORTALDOC#", user.password));
        }
        finally
        {
            m_Db.Scalar($"DROP DATABASE {client}");
        }
    }

    [Fact]
    public void PriorityReadAndSavedUntouchedLeavesItsRowAsItIs()
    {
        m_Db.Scalar("INSERT INTO priority (idx, code, `desc`) VALUES (9701, 'UT', 'Urgent')");
        // The DTO is read before the description changes in the table.
        PriorityDto priority = PriorityModel.ReadAll().Single(p => p.code == "UT");
        // Meanwhile another workstation renames it; saving the copy read before changes nothing.
        m_Db.Scalar("UPDATE priority SET `desc` = 'Urgent care' WHERE idx = 9701");
        // Saving the DTO unchanged returns true but must leave the newer description, so an
        // untouched DTO is not written back over the row.
        Assert.True(PriorityModel.InsertOrUpdate(priority));
        Assert.Equal("Urgent care", m_Db.Scalar("SELECT `desc` FROM priority WHERE idx = 9701"));
    }

    [Fact]
    public void AttachmentsWithNoFileToStoreAreNotReportedSaved()
    {
        // Attachments whose file was never read in: storing them throws, so nothing is stored.
        var pdf = new PatientPdfDto { key = "MRN-PDF", file = "scan.pdf", Status = eStatus.New };
        // With no file content to store, InsertOrUpdate returns false and the model's Status
        // reports Error; the sample and result variants must also return false.
        Assert.False(PatientPdfModel.InsertOrUpdate(pdf));
        Assert.Equal(eDbStatus.Error, PatientPdfModel.Status.Status);
        Assert.False(SamplePdfModel.InsertOrUpdate(new SamplePdfDto { key = "ACC-PDF", file = "req.pdf", Status = eStatus.New }, new SampleDto()));
        Assert.False(ResultPdfModel.InsertOrUpdate(new ResultPdfDto { idx = 1, key = "1", file = "result.pdf", Status = eStatus.Updt }));
    }

    [Fact]
    public void VisitInsuranceOfAClientWithNoDatabaseIsAnErrorNotAMissingRow()
    {
        // The client name has no database behind it, so Read must throw rather than return an
        // empty result.
        Assert.ThrowsAny<Exception>(() => new WebVisitInsurance().Read(m_Db.Name + "_nocl", 1));
    }

    [Fact]
    public void EmailLogEntrySavedIsReadBackAndLeavesTheEmailDevicesAlone()
    {
        // InsertOrUpdate returns a value above zero and must fill entry.email_id, because the Read
        // check below matches on that id.
        var entry = new EmailLogDto { email_to = "ward@example.test", email_status = eEmailStatus.Queued, email_message = "Final report", email_facility = 1 };
        Assert.True(EmailLogModel.InsertOrUpdate(entry) > 0);
        Assert.Contains(EmailLogModel.Read(new ReadLimit(), 1), e => e.email_id == entry.email_id && e.email_to == "ward@example.test");
        // The count covers the whole email table: after the save, no row may have a null
        // email_devid.
        Assert.Equal(0L, Convert.ToInt64(m_Db.Scalar("SELECT COUNT(*) FROM email WHERE email_devid IS NULL")));
    }

    [Fact]
    public void HostIsReadWithItsMedicationRows()
    {
        // Host 91 points at device 9902, which has no devices row.
        m_Db.Scalar("INSERT INTO hosts (host_id, host_devid, host_dir, host_type) VALUES (91, 9902, 0, 0)");
        m_Db.Scalar("INSERT INTO hxmedications (hxm_idx, hxm_host, hxm_medid, hxm_icode) VALUES (71, 91, 5, 'WARF')");
        try
        {
            // Reloading hosts must attach medication row 71 to host 91's x_medications.
            HostDto host = Assert.Single(HostModel.ReadPersistent(), h => h.host_id == 91);
            Assert.Equal(71, Assert.Single(host.x_medications).hxm_idx);
        }
        finally
        {
            m_Db.Scalar("DELETE FROM hxmedications WHERE hxm_idx = 71");
            m_Db.Scalar("DELETE FROM hosts WHERE host_id = 91");
            HostModel.ReadPersistent();
        }
    }

    [Fact]
    public void HL7OrderDownloadPassesOverACupWhoseSampleIsLockedAndSendsTheNext()
    {
        // The seeded instrument takes test GLUT for download.
        var equate = new TestEquateDto { tsid = XLabCommonDb.TestId, icode = "GLUT", download = true };
        // The equate is added only to the cached instrument 1 object, not to the database, and is
        // removed again in finally.
        InstrumentModel.ReadInstrument(1).TestEqu.Add(equate);
        // The download runs as the ADMIN user set in CurrentUser.
        QSCommonEnv.CurrentUser = UserModel.ReadUser("ADMIN");
        var cups = new List<CupDto>();
        foreach (string accno in new[] { "ACC-HL7A", "ACC-HL7B" })
        {
            // The cups get cup_idx 9811 and 9812 in turn; the dsqueue checks use fenrilia_typeid
            // to trace each queued order back to its cup.
            var cup = new CupDto { cup_idx = 9811 + cups.Count, cup_id = accno, cup_instrument = 1, cup_sid = m_Db.NewPatient("MRN-" + accno, accno).Visits[0].Samples[0].s_id };
            cup.ctlist.Add(new CtestsDto { ct_tsid = XLabCommonDb.TestId, ct_dtdwn = DateTime.MinValue });
            cups.Add(cup);
        }
        // Another user has the first cup's sample open.
        LockingDto other = LockingModel.Lock(cups[0].cup_sid, xLab.Common.LockType.LSample, new UserDto { UID = 12 });
        try
        {
            new DownloadHL7Orders(new Logger(xLogger.Instance)).DownloadCups(cups);
            // Cup 9811, whose sample is locked, must queue nothing, and the download must go on to
            // queue one row for cup 9812.
            Assert.Equal(0L, Convert.ToInt64(m_Db.Scalar("SELECT COUNT(*) FROM dsqueue WHERE fenrilia_typeid = 9811")));
            Assert.Equal(1L, Convert.ToInt64(m_Db.Scalar("SELECT COUNT(*) FROM dsqueue WHERE fenrilia_typeid = 9812")));
        }
        finally
        {
            LockingModel.releaseLock(other);
            InstrumentModel.ReadInstrument(1).TestEqu.Remove(equate);
        }
    }

    // Issue 96: finds 60, 61 and 74 (q2).

    [Fact]
    public void HostMedicationMarkedUpdateIsSavedToItsOwnRow()
    {
        // Host 100 gets medication row 71; row 100 (the host's id) belongs to another host.
        m_Db.Scalar("INSERT INTO hxmedications (hxm_idx, hxm_host, hxm_medid, hxm_icode) VALUES (71, 100, 5, 'WARF'), (100, 90, 6, 'ASA')");
        try
        {
            // Host 100 is expected to exist in the fixture's seed data.
            HostDto host = HostModel.ReadPersistent().Find(h => h.host_id == 100);
            hxMedicationDto med = Assert.Single(host.x_medications);
            med.hxm_icode = "COUM";
            med.Status = eStatus.Update;
            host.Status = eStatus.Update;
            Assert.True(HostModel.InsertOrUpdate(host));
            // CONCAT_WS joins host, medication id and code with '|', so one string compares the
            // whole row.
            Assert.Equal("100|5|COUM", m_Db.Scalar("SELECT CONCAT_WS('|', hxm_host, hxm_medid, hxm_icode) FROM hxmedications WHERE hxm_idx = 71"));
            Assert.Equal("90|6|ASA", m_Db.Scalar("SELECT CONCAT_WS('|', hxm_host, hxm_medid, hxm_icode) FROM hxmedications WHERE hxm_idx = 100"));
            // A medication added and then changed is updated in the row its save inserted.
            var added = new hxMedicationDto { hxm_medid = 8, hxm_icode = "HEP", Status = eStatus.Insert };
            host.x_medications.Add(added);
            Assert.True(HostModel.InsertOrUpdate(host));
            added.hxm_icode = "ENOX";
            added.Status = eStatus.Update;
            Assert.True(HostModel.InsertOrUpdate(host));
            // GROUP_CONCAT over medication 8 gives exactly ENOX only if there is a single row
            // holding the new code; a second insert would give two codes, and a missed update
            // would leave HEP.
            Assert.Equal("ENOX", m_Db.Scalar("SELECT GROUP_CONCAT(hxm_icode) FROM hxmedications WHERE hxm_medid = 8"));
        }
        finally
        {
            m_Db.Scalar("DELETE FROM hxmedications WHERE hxm_host IN (90, 100)");
            HostModel.ReadPersistent();
        }
    }

    [Fact]
    public void SampleAnswersSavedAreReadBackAndSavedAgainInPlace()
    {
        SampleDto sample = m_Db.NewPatient("MRN-AOE", "ACC-AOE").Visits[0].Samples[0];
        // Answer 7 with value 12 gets no Status of its own; the sample is marked Update so that
        // the save writes it.
        sample.SampleAoe.Add(new SampleAoeDto { reflabaoe_id = 7, value = "12" });
        sample.Status = eStatus.Update;
        Assert.True(SampleModel.InsertOrUpdate(sample) > 0);

        SampleDto read = PatientModel.Read("ACC-AOE", ePatientRead.SampleAccno, eModelFlags.All).Visits[0].Samples[0];
        SampleAoeDto answer = Assert.Single(read.SampleAoe);
        Assert.Equal(7, answer.reflabaoe_id);
        Assert.Equal("12", answer.value);
        // A save that does not show the answers leaves them as they are; order entry marks a shown
        // answer Modified and saves the sample again.
        read.Status = eStatus.Update;
        Assert.True(SampleModel.InsertOrUpdate(read) > 0);
        answer.value = "14";
        answer.Status = eStatus.Modified;
        read.Status = eStatus.Update;
        Assert.True(SampleModel.InsertOrUpdate(read) > 0);
        // GROUP_CONCAT gives "14" only if exactly one sampleaoe row remains for the sample and it
        // holds the new value.
        Assert.Equal("14", m_Db.Scalar($"SELECT GROUP_CONCAT(value) FROM sampleaoe WHERE sid = {sample.s_id}"));
    }

    [Fact]
    public void NewAccessionCupWithoutAContainerIsSaved()
    {
        SampleDto sample = m_Db.NewPatient("MRN-CUPA", "ACC-CUPA").Visits[0].Samples[0];
        // The cup has no container and is referenced by accession; the save must store it with the
        // sample's accession number as cup_id.
        sample.cuplist.Add(new CupDto { cup_referenceby = (int)xLab.Common.WorkstationRefBy.Accession, cup_wid = 1, cup_instrument = 1, cup_status = "O", Status = eStatus.Add });
        Assert.True(CupModel.InsertOrUpdate(sample));
        Assert.Equal("ACC-CUPA", m_Db.Scalar($"SELECT cup_id FROM cups WHERE cup_sid = {sample.s_id}"));
    }

    // Issue 98: finds 92 and 96.

    [Fact]
    public void NewHostKeepsItsRelationshipsLinksAndLaterParametersUnderItsNewId()
    {
        m_Db.Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES (9803, 'New LIS', 'New LIS', 2, 1, 1, 3, 1)");
        DeviceModel.ReadPersistent();
        // The host has no id until it is saved; the first save must set host.host_id, because the
        // child rows are then looked up by it.
        var host = new HostDto { host_devid = 9803, hostDefaults = new xParamDictionary(), Status = eStatus.Insert };
        host.x_relationship.Add(new HxRelationshipDto { hxrel_relid = 1, hxrel_code = "SELF", Status = eStatus.Insert });
        host.hostLocList.Add(new HostToLocDto { locid = 100, Status = eStatus.Insert });
        try
        {
            Assert.True(HostModel.InsertOrUpdate(host));
            Assert.Equal("SELF", m_Db.Scalar($"SELECT hxrel_code FROM hxrelationship WHERE hxrel_host = {host.host_id}"));
            Assert.Equal(100, Convert.ToInt32(m_Db.Scalar($"SELECT locid FROM host_toloc WHERE hostid = {host.host_id}")));
            // The host has no hostparameters row; parameters given later are stored.
            host.parms = new HostParametersDto { hostparmsendapp = "xLab" };
            host.Status = eStatus.Update;
            Assert.True(HostModel.InsertOrUpdate(host));
            Assert.Equal("xLab", m_Db.Scalar($"SELECT hostparmsendapp FROM hostparameters WHERE hostparmhostid = {host.host_id}"));
        }
        finally
        {
            // Cleanup removes the child rows by the new host id and the host and device by device
            // 9803, then reloads both caches.
            m_Db.Scalar($"DELETE FROM hxrelationship WHERE hxrel_host = {host.host_id}; DELETE FROM host_toloc WHERE hostid = {host.host_id}; DELETE FROM hostparameters WHERE hostparmhostid = {host.host_id}; DELETE FROM hosts WHERE host_devid = 9803; DELETE FROM devices WHERE dev_id = 9803");
            DeviceModel.ReadPersistent();
            HostModel.ReadPersistent();
        }
    }

    // Issue 98 find 85.

    [Fact]
    public void SampleResultsTheDatabaseDidNotTakeAreNotReportedSaved()
    {
        SampleDto sample = m_Db.NewPatient("MRN-RES", "ACC-RES").Visits[0].Samples[0];
        // Result 501 is marked Add, and the first save must succeed while the table is still in
        // place.
        var result = new DResultDto { r_rsid = 501, r_status = "O", Status = eStatus.Add };
        sample.resultList.Add(result);
        Assert.True(DResultsModel.InsertOrUpdate(sample));
        // The results table is out of reach while the result is entered and then removed.
        m_Db.Scalar("RENAME TABLE results TO results_away");
        try
        {
            result.r_fltres = 95;
            result.Status = eStatus.Modified;
            // Both the modified save and the delete save must return false when the database
            // rejects them.
            Assert.False(DResultsModel.InsertOrUpdate(sample));
            result.Status = eStatus.Delete;
            Assert.False(DResultsModel.InsertOrUpdate(sample));
        }
        finally
        {
            // The rename is undone in finally, so later tests find the results table again.
            m_Db.Scalar("RENAME TABLE results_away TO results");
        }
    }
}
