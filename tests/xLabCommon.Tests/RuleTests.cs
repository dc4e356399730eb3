/*
 * Tests the shared model layer against a real database that one XLabCommonDb fixture supplies to
 * every class in the "db" collection, so all tests share its rows and the static caches loaded at
 * start. Each test drives a model (locking, parameters, printer links, results, queue records,
 * scripts) and checks the outcome through the model, through a raw query with m_Db.Scalar, or
 * both. To make a write fail, some tests rename a table and rename it back in a finally block so
 * later tests find it. Tests that add to a static cache or to a table another test reads without a
 * filter remove what they added before ending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySqlClient;
using xLab.Common;
using xLab.Enums;
using Xunit;

/// <summary>
/// xUnit builds one XLabCommonDb for the whole "db" collection and does not run its tests in
/// parallel, so renamed tables, cached parameters and QSCommonEnv values set here are seen by
/// whichever test runs next.
/// </summary>
[Collection("db")]
public class RuleTests
{
    /// <summary>
    /// The single fixture instance, used for raw SQL (Scalar) and for saving a patient with
    /// NewPatient.
    /// </summary>
    private readonly XLabCommonDb m_Db;

    /// <summary>
    /// xUnit injects the collection fixture here; the test class never builds or disposes it.
    /// </summary>
    public RuleTests(XLabCommonDb db_)
    {
        m_Db = db_;
    }

    [Fact]
    public void StatusComputedInSqlReadsBackAsTheEnum()
    {
        // MariaDB returns an integer computed in the SELECT as BIGINT.
        m_Db.Scalar("INSERT INTO statusevent (kvcommand, sampleid) VALUES (3, 42)");
        // Assert.Single also requires this to be the only statusevent row in the database.
        StatusEventDto ev = Assert.Single(StatusEventModel.ReadAll());
        Assert.Equal(eStatus.Retrieved, ev.Status);
        // Checks the conversion on its own: a literal cast to int in the SELECT comes back as the
        // BIGINT the comment above describes, and ToEstatus must still map it to the enum.
        using (var dbSQL = new MySqlClientProxy())
            Assert.Equal(eStatus.Retrieved, dbSQL.DtQuery($"SELECT {(int)eStatus.Retrieved} AS Status").Rows[0].ToEstatus("Status"));
    }

    [Fact]
    public void RecordLockedByOneUserIsLockedForAnother()
    {
        // UIDs 11 and 12 are only used to tell the two holders apart; the refused lock must report
        // 11 as its holder.
        var first = new UserDto { UID = 11 };
        var second = new UserDto { UID = 12 };
        LockingDto held = LockingModel.Lock(900, LockType.LSample, first);
        Assert.Equal(LockStatus.LockOK, held.Lockstatus);
        // Locking again as the holder succeeds rather than being refused.
        Assert.Equal(LockStatus.LockOK, LockingModel.Lock(900, LockType.LSample, first).Lockstatus);
        LockingDto refused = LockingModel.Lock(900, LockType.LSample, second);
        Assert.Equal(LockStatus.IsLocked, refused.Lockstatus);
        Assert.Equal(11, refused.Lockedby);
        // A lock is keyed by id and lock type together, so id 900 as a patient is free while the
        // sample lock is held.
        Assert.False(LockingModel.IsLocked(900, LockType.LPatient));

        LockingModel.releaseLock(held);
        Assert.False(LockingModel.IsLocked(900, LockType.LSample));
        // Locking and releasing as the second user proves the record is free again, and it leaves
        // no lock behind for later tests.
        LockingModel.releaseLock(LockingModel.Lock(900, LockType.LSample, second));
    }

    [Fact]
    public void ReflaggedSampleIsNotLeftLocked()
    {
        m_Db.NewPatient("MRN-RFL", "ACC-RFL");
        PatientDto patient = PatientModel.Read("ACC-RFL", ePatientRead.SampleAccno, eModelFlags.All);
        SampleDto sample = patient.Visits[0].Samples[0];
        // The current user in QSCommonEnv is set before reflagging.
        QSCommonEnv.mUID = UserModel.ReadUser("ADMIN").UID;

        // Reflagging must succeed and must release its lock on the sample's s_id, which the next
        // line checks.
        Assert.True(new ReFlagSample(patient).reflag(sample, patient.pt_facility));
        Assert.False(LockingModel.IsLocked(sample.s_id, LockType.LSample));
    }

    [Fact]
    public void FacilityParametersComeBeforeTheSharedOnes()
    {
        // Two rows share type and key: one with a NULL facility and one for facility 2.
        m_Db.Scalar("INSERT INTO paramsys (type, `key`, value, facility) VALUES ('range_params', 'units', 'mg/dL', NULL), ('range_params', 'units', 'mmol/L', 2)");
        // The cache was loaded when the fixture started, so it has to be read again before it
        // shows the rows just inserted.
        ParamSysModel.ReadPersistent();
        Assert.Equal("mmol/L", ParamSysModel.FromType("range_params", 2)["units"]);
        // Facility 1 has no row of its own, so it gets the value from the NULL-facility row.
        Assert.Equal("mg/dL", ParamSysModel.FromType("range_params", 1)["units"]);
        Assert.Equal("crSampleReport.rpt", ParamSysModel.ReportFromKey("sample_report", 1));
    }

    [Fact]
    public void NewLabelPrinterWithARemovedLinkSavesTheOthers()
    {
        // One link is New and one is already Deleted; only the New one may reach xltodocloc.
        var printer = new LabelPrinterDto { lpd_devid = 1, Status = eStatus.New };
        printer.docList.Add(new lDocLocDto { xlp_type = DocLocType.Doctor, xlp_dlid = 78, Status = eStatus.New });
        printer.loclist.Add(new lDocLocDto { xlp_type = DocLocType.Location, xlp_dlid = 5, Status = eStatus.Deleted });
        Assert.True(LabelPrinterModel.InsertOrUpdate(printer) > 0);
        // GROUP_CONCAT of every link row for the printer must give exactly one "type,id" pair, the
        // doctor's, for example "<int of Doctor>,78".
        Assert.Equal($"{(int)DocLocType.Doctor},78", m_Db.Scalar($"SELECT GROUP_CONCAT(CONCAT_WS(',', xlp_type, xlp_dlid)) FROM xltodocloc WHERE xlp_lpid = {printer.lpd_id}"));
    }

    [Fact]
    public void FaxPrinterLinkRemovedOnUpdateIsDeleted()
    {
        var fax = new FaxPrinterDto { fax_devid = 1, Status = eStatus.New };
        fax.docList.Add(new fDocLocDto { xdlf_type = DocLocType.Doctor, xdif_dlid = 79, Status = eStatus.New });
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);
        // The link row saved above is marked for removal and the printer for update, so the second
        // save has to delete it.
        fax.docList[0].Status = eStatus.Delete;
        fax.Status = eStatus.Update;
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);
        Assert.Equal(0, Convert.ToInt32(m_Db.Scalar($"SELECT COUNT(*) FROM xfptodocloc WHERE xdlf_fpid = {fax.fax_id}")));
    }

    [Fact]
    public void ReportOptionsOfAFacilityWithoutThemAreTheDefaults()
    {
        // The seed stores report options for facility 1 only.
        ReportOptionParms parms = new ReportOptions().readReportOptions(2);
        Assert.True(parms.lastNameFirst);
        Assert.Equal("Sample", parms.TypeofReport);
    }

    [Fact]
    public void ReportPrinterIsReadOnceWithBothItsDoctors()
    {
        var printer = new ReportPrinterDto { rpd_devid = 1, Status = eStatus.New };
        printer.docList.Add(new rDocLocDto { xdl_type = DocLocType.Doctor, xdl_dlid = 77, Status = eStatus.New });
        printer.docList.Add(new rDocLocDto { xdl_type = DocLocType.Doctor, xdl_dlid = 78, Status = eStatus.New });
        Assert.True(ReportPrinterModel.InsertOrUpdate(printer) > 0);

        // Assert.Single with a predicate fails if the cache holds the printer once per link row.
        ReportPrinterDto read = Assert.Single(ReportPrinterModel.ReadPersistent(), p => p.rpd_id == printer.rpd_id);
        // Ids are sorted before joining, so the check does not depend on the order in which rows
        // are read.
        Assert.Equal("77,78", string.Join(",", read.docList.Select(d => d.xdl_dlid).OrderBy(d => d)));
    }

    [Fact]
    public void FaxPrinterLinksKeepTheirTypeAndDoctor()
    {
        var fax = new FaxPrinterDto { fax_devid = 1, Status = eStatus.New };
        fax.docList.Add(new fDocLocDto { xdlf_type = DocLocType.Doctor, xdif_dlid = 77, Status = eStatus.New });
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);
        // ExecuteScalar returns the first column of the first row, and this query has no filter,
        // so it assumes the fax saved here is the table's only link row.
        Assert.Equal($"{fax.fax_id},{(int)DocLocType.Doctor},77", m_Db.Scalar("SELECT CONCAT_WS(',', xdlf_fpid, xdlf_type, xdlf_dlid) FROM xfptodocloc"));
    }

    [Fact]
    public void NewParameterChangedBeforeItIsSavedLeavesTheOtherNewOnesInPlace()
    {
        SysParamsModel.AddOrUpdate("HandA", "a", 7);
        SysParamsModel.AddOrUpdate("HandB", "b", 7);
        // HandB is changed again while still unsaved; the cache must replace its value rather than
        // drop or duplicate the other new entries.
        SysParamsModel.AddOrUpdate("HandB", "b2", 7);
        Assert.Equal("HandA=a,HandB=b2", string.Join(",", SysParamsModel.ReadSysParams(7).Select(p => p.sys_key + "=" + p.sys_string)));
        // Everything cached for facility 7 is saved in one call; the next line then clears
        // facility 7 from the static cache for later tests.
        SysParamsModel.InsertOrUpdate(SysParamsModel.ReadSysParams(7));
        SysParamsModel.Persistent.RemoveAll(p => p.facility == 7);
        // ORDER BY sys_key makes the joined text comparable with the cached list checked above.
        Assert.Equal("HandA=a,HandB=b2", m_Db.Scalar("SELECT GROUP_CONCAT(CONCAT(sys_key, '=', sys_string) ORDER BY sys_key) FROM sysparms WHERE facility = 7"));
    }

    [Fact]
    public void SampleWithAResultNotCachedReadsWithItsOtherResults()
    {
        // A result added to the test in the database after the caches were read (by another
        // workstation), and a row of it on the sample.
        SampleDto saved = m_Db.NewPatient("MRN-NOC", "ACC-NOC").Visits[0].Samples[0];
        // Result 502 exists only in the database, not in the cache loaded at start.
        m_Db.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type) VALUES (502, 'GLU2', 'Glucose 2h', 1)");
        m_Db.Scalar($"INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES ({XLabCommonDb.TestId}, 502, 2)");
        m_Db.Scalar($"INSERT INTO results (r_sid, r_rsid, r_status) VALUES ({saved.s_id}, 501, 'O'), ({saved.s_id}, 502, 'O')");

        PatientDto read = PatientModel.Read("ACC-NOC", ePatientRead.SampleAccno, eModelFlags.All);
        SampleDto sample = Assert.Single(Assert.Single(read.Visits).Samples);
        // The sample must still be read, and it must list only GLU: the row for 502 is skipped
        // instead of breaking the read.
        Assert.Equal("GLU", string.Join(",", sample.resultList.Select(r => r.rs_code)));
    }

    [Fact]
    public void FaxPrinterIsReadOnceWithItsDoctorAndLocation()
    {
        var fax = new FaxPrinterDto { fax_devid = 1, Status = eStatus.New };
        fax.docList.Add(new fDocLocDto { xdlf_type = DocLocType.Doctor, xdif_dlid = 77, Status = eStatus.New });
        fax.locList.Add(new fDocLocDto { xdlf_type = DocLocType.Location, xdif_dlid = 5, Status = eStatus.New });
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);

        // Assert.Single again checks that the fax appears once in the cache although it has two
        // link rows.
        FaxPrinterDto read = Assert.Single(FaxPrinterModel.ReadPersistent(), p => p.fax_id == fax.fax_id);
        // Doctors and locations are kept in separate lists, so each must hold only its own id:
        // "77" before the bar and "5" after it.
        Assert.Equal("77|5", string.Join(",", read.docList.Select(d => d.xdif_dlid)) + "|" + string.Join(",", read.locList.Select(d => d.xdif_dlid)));
    }

    [Fact]
    public void TimeFormatParameterIsAppliedWhenTheParametersAreRead()
    {
        // Only the TimeFormat row changes; the cache has to be reloaded before the format takes
        // effect.
        m_Db.Scalar("UPDATE sysparms SET sys_string = 'AM/PM' WHERE sys_key = 'TimeFormat'");
        try
        {
            SysParamsModel.ReadPersistent();
            // "AM/PM" must turn into a 12-hour pattern with the designator, "hh:mm tt".
            Assert.Equal("hh:mm tt", SysParamsModel.DateTimeFormat.ShortTimePattern);
        }
        finally
        {
            // Restores the value and reloads the cache so later tests see the 24-hour format.
            m_Db.Scalar("UPDATE sysparms SET sys_string = '24 hour' WHERE sys_key = 'TimeFormat'");
            SysParamsModel.ReadPersistent();
        }
    }

    [Fact]
    public void ResultRowWhoseResultIsNotCachedBuildsNoSingleResult()
    {
        // A result added in the database after the caches were read.
        m_Db.Scalar("INSERT INTO results (r_sid, r_rsid, r_status) VALUES (0, 9903, 'O')");
        using (var dbSQL = new MySqlClientProxy())
            Assert.Null(new DResultsModel().Init(dbSQL.DtQuery("SELECT * FROM results WHERE r_rsid = 9903").Rows[0]));
    }

    // Issue 96 finds 52 and 63 (q1).

    [Fact]
    public void ParametersTheDatabaseDidNotTakeAreNotReportedSaved()
    {
        // The params table is out of reach while the pairs are saved.
        m_Db.Scalar("RENAME TABLE params TO params_away");
        try
        {
            var pairs = new prineTia.Framework.xParamDictionary { ["NoAna_Rx"] = "a", ["NoRx_Ana"] = "b" };
            Assert.False(PmParmsModel.InsertOrReplaceParams(pairs, "PainManagement"));
        }
        finally
        {
            // Restores the table even when the assertion fails, so the later tests that use params
            // still find it.
            m_Db.Scalar("RENAME TABLE params_away TO params");
        }
    }

    [Fact]
    public void ParameterSavedAgainIsReplacedInItsRow()
    {
        Assert.True(PmParmsModel.InsertOrReplaceParams(new prineTia.Framework.xParamDictionary { ["Pm_Again"] = "1" }, "PainManagement"));
        Assert.True(PmParmsModel.InsertOrReplaceParams(new prineTia.Framework.xParamDictionary { ["Pm_Again"] = "2" }, "PainManagement"));
        // GROUP_CONCAT gives "2" only if a single row holds the name; two rows would give "1,2".
        Assert.Equal("2", m_Db.Scalar("SELECT GROUP_CONCAT(value) FROM params WHERE name = 'Pm_Again'"));
    }

    [Fact]
    public void QueueRecordReadWithoutItsDataKeepsItWhenAnErrorIsAdded()
    {
        byte[] data = System.Text.Encoding.ASCII.GetBytes("HL7 order message");
        var queued = new FenriliaDto { fenrilia_data = data, fenrilia_status = FENRILIAStatus.New, fenrilia_facility = 1 };
        // Saving fills in fenrilia_id, which both reads below use.
        FenriliaModel.InsertOrUpdate(queued);
        // As a queue listing reads it: without the data.
        FenriliaModel.AddException(FenriliaModel.Read(queued.fenrilia_id.Value), "Device offline", FENRILIAStatus.Error);
        // The second argument asks for the data as well.
        FenriliaDto read = FenriliaModel.Read(queued.fenrilia_id.Value, true);
        Assert.Equal("Device offline", read.fenrilia_exceptions);
        // The stored bytes must be unchanged after AddException saves a record that was read
        // without them.
        Assert.Equal(data, read.fenrilia_data);
    }

    // Issue 98 finds 87, 88 and 81.

    [Fact]
    public void PrinterLinksSavedAgainAreNotInsertedTwice()
    {
        var fax = new FaxPrinterDto { fax_devid = 1, Status = eStatus.New };
        fax.docList.Add(new fDocLocDto { xdlf_type = DocLocType.Doctor, xdif_dlid = 87, Status = eStatus.New });
        var printer = new ReportPrinterDto { rpd_devid = 1, Status = eStatus.New };
        printer.docList.Add(new rDocLocDto { xdl_type = DocLocType.Doctor, xdl_dlid = 87, Status = eStatus.New });
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);
        Assert.True(ReportPrinterModel.InsertOrUpdate(printer) > 0);
        // Both are saved again with their links still marked New; each link table must still hold
        // one row for its device.
        fax.Status = printer.Status = eStatus.Update;
        Assert.True(FaxPrinterModel.InsertOrUpdate(fax) > 0);
        Assert.True(ReportPrinterModel.InsertOrUpdate(printer) > 0);
        Assert.Equal(1, Convert.ToInt32(m_Db.Scalar($"SELECT COUNT(*) FROM xfptodocloc WHERE xdlf_fpid = {fax.fax_id}")));
        Assert.Equal(1, Convert.ToInt32(m_Db.Scalar($"SELECT COUNT(*) FROM xrptodocloc WHERE xdl_rpid = {printer.rpd_id}")));
        // FaxPrinterLinksKeepTheirTypeAndDoctor reads the first link row of the table.
        m_Db.Scalar($"DELETE FROM xfptodocloc WHERE xdlf_fpid = {fax.fax_id}");
    }

    [Fact]
    public void ReportPrinterWhoseLinksTheDatabaseDidNotTakeIsNotReportedSaved()
    {
        // With the link table gone, saving the printer row can succeed while saving its links
        // fails.
        m_Db.Scalar("RENAME TABLE xrptodocloc TO xrptodocloc_away");
        try
        {
            var printer = new ReportPrinterDto { rpd_devid = 1, Status = eStatus.New };
            printer.docList.Add(new rDocLocDto { xdl_type = DocLocType.Doctor, xdl_dlid = 88, Status = eStatus.New });
            // The failure must show in three ways: a -1 return, an Error status on the model, and
            // the printer missing from the cache.
            Assert.Equal(-1, ReportPrinterModel.InsertOrUpdate(printer));
            Assert.Equal(eDbStatus.Error, ReportPrinterModel.Status.Status);
            Assert.DoesNotContain(printer, ReportPrinterModel.Persistent);
        }
        finally
        {
            m_Db.Scalar("RENAME TABLE xrptodocloc_away TO xrptodocloc");
        }
    }

    [Fact]
    public void SampleAttachmentDeleteTheDatabaseDidNotTakeIsNotReportedDone()
    {
        m_Db.Scalar("RENAME TABLE samplepdf TO samplepdf_away");
        try
        {
            // A bare SampleDto is enough here; the delete is for the attachment with idx 1 and key
            // "ACC-DEL".
            Assert.False(SamplePdfModel.InsertOrUpdate(new SamplePdfDto { idx = 1, key = "ACC-DEL", file = "req.pdf", Status = eStatus.Deleted }, new SampleDto()));
        }
        finally
        {
            m_Db.Scalar("RENAME TABLE samplepdf_away TO samplepdf");
        }
    }

    // Issue 98 find 93.

    [Fact]
    public void ParametersAddedAndThenSavedAreCachedOnce()
    {
        // Saves a parameter for facility 8 so that facility has at least one cached entry before
        // the report options are written.
        SysParamsModel.InsertOrUpdate(SysParamsModel.AddOrUpdate("HandC", "c", 8));
        // Facility 8 has no report options: saving them adds each parameter and saves them all.
        var options = new ReportOptions();
        // Writing the default options adds and saves each parameter, the path where an entry could
        // be cached twice.
        options.writeReportOptions(options.readReportOptions(8), 8);
        List<SysParamDto> cached = SysParamsModel.ReadSysParams(8);
        SysParamsModel.Persistent.RemoveAll(p => p.facility == 8);
        // Counts are compared after the cache is cleared for later tests: each saved row must have
        // been cached exactly once.
        Assert.Equal(Convert.ToInt32(m_Db.Scalar("SELECT COUNT(*) FROM sysparms WHERE facility = 8")), cached.Count);
    }

    // Issue 98 finds 86 and 95.

    [Fact]
    public void SavedMicroTestIsReadBackWithItsChange()
    {
        var test = new xLab.Common.Models.MicroTestDto { ts_code = "MCUL", ts_name = "Culture" };
        Assert.True(xLab.Common.Models.MicroTestsModel.InsertOrUpdate(test));
        test.ts_name = "Urine culture";
        // The second save is an update because of the Modified status, not an insert.
        test.Status = eStatus.Modified;
        Assert.True(xLab.Common.Models.MicroTestsModel.InsertOrUpdate(test));
        // Reading the cache again must show the new name for code MCUL.
        Assert.Equal("Urine culture", Assert.Single(xLab.Common.Models.MicroTestsModel.ReadPersistent(), t => t.ts_code == "MCUL").ts_name);
    }

    [Fact]
    public void DeltaFlagOfAResultIsGivenToAScript()
    {
        // Glucose validated, in its range but high against the patient's last one.
        var sample = new SampleDto();
        // r_refflag "N" and r_deltaflag "H" keep the range flag and the delta flag apart, so Dflag
        // can only match the delta flag.
        sample.resultList.Add(new DResultDto { r_rsid = 501, r_raw = "250", r_status = "V", r_refflag = "N", r_deltaflag = "H" });
        // QSCommonEnv.Facility is static and shared by every test, so it is saved here and put
        // back in finally.
        int? facility = QSCommonEnv.Facility;
        QSCommonEnv.Facility = 1;
        try
        {
            var functions = new Functions(1) { fThisPatient = new PatientDto(), fThisSample = sample };
            // Dflag('GLU') looks up result 501 by its cached code and must return "H", so the
            // comparison is true.
            Assert.Equal(true, functions.evaluateExpression("Dflag('GLU') = 'H'").Result);
        }
        finally
        {
            QSCommonEnv.Facility = facility;
        }
    }

    [Fact]
    public void FlagScriptIsValidatedWithTheFlagEntered()
    {
        const string script = "Rflag('GLU') = 'H' and Dflag('GLU') = 'H'";
        var functions = new Functions(1);
        // Parsing collects the values the script needs from the user; an empty ErrorTxt means the
        // script parsed.
        List<Varg> values = functions.getVargList(script, out vFunctionArgs parsed, "");
        Assert.Equal("", parsed.ErrorTxt);
        // The value dialog's entry for GLU.
        Assert.Single(values).vValue = "H";
        Assert.Equal(true, functions.validateExpression(script, values).Result);
    }
}
