/*
 * Integration tests that run the xLabShared patient, sample, reference-range, locking and SQL
 * helpers against a real MySQL database. The XLabDb fixture is built once for the test class. It
 * loads a uniquely named database, seeds one test definition (GLUT, id 601, with result GLU, id
 * 501), sets the global user id to 7, and drops everything on Dispose. The tests share that
 * database and GlobalData.Instance, so any test that switches mUID puts 7 back in a finally block.
 * NewSample builds patient, visit, sample and order in the order the helper needs and returns the
 * saved sample for read-back checks.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using MySqlClient;
using xLab.Enums;
using xLabShared;
using Xunit;

/// <summary>
/// The test's own xLab database (db/load.sh, which seeds the flags), with one test definition (GLUT:
/// result GLU and its reference range), and the xQueryClient.xml that points MySqlClient at it.
/// </summary>
public sealed class XLabDb : IDisposable
{
    /// <summary>
    /// The 12 hex characters of a fresh GUID keep parallel or leftover runs on the same server from
    /// clashing.
    /// </summary>
    public readonly string Name = "test_xlabshared_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "xlabshared-tests-" + Guid.NewGuid().ToString("N"));

    public XLabDb()
    {
        // Load must come first, because every Exec below writes into the tables it creates.
        TestDatabase.Load(Name, m_Folder);

        // IF NOT EXISTS lets this run whether or not the loaded schema already has the table that
        // LockingHelper writes to.
        Exec("CREATE TABLE IF NOT EXISTS locking (lockid INT NOT NULL AUTO_INCREMENT PRIMARY KEY, lockrectype INT, lockrecno INT, lockrecid VARCHAR(255),"
            + " lockedby INT, lockdt DATETIME, lockguid VARCHAR(255))");
        Exec("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES (501, 'GLU', 'Glucose', 1, 1)");
        Exec("INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer) VALUES (601, 'GLUT', 'Glucose test', 1, 3)");
        Exec("INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES (601, 501, 1)");
        // The flag test depends on these numbers: normal 70 to 110 and critical 40 to 400, for sex
        // 'U' across the whole age span.
        Exec("INSERT INTO refrngnum (refrng_rsid, refrng_sex, refrng_agelow, refrng_agehigh, refrng_low, refrng_high, refrng_criticallow, refrng_criticalhigh)"
            + " VALUES (501, 'U', 0, 2000000, 70, 110, 40, 400)");
        // User 7 is the one recorded as collector and lock owner, and the lock test asserts on it.
        GlobalData.Instance.mUID = 7;
        GlobalData.Instance.xLabGUID = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// The SQL is passed as the assert message, so a failing seed statement names itself.
    /// </summary>
    public void Exec(string sql_)
    {
        using (var db = new MySqlClientProxy())
            Assert.True(db.NonQuery(sql_), sql_);
    }

    public void Dispose()
    {
        using (var db = new MySqlClientProxy())
            db.NonQuery($"DROP DATABASE IF EXISTS {Name}");
        Directory.Delete(m_Folder, true);
    }
}

/// <summary>
/// IClassFixture shares one XLabDb across all tests here, so the patients from both tests end up in
/// the same database.
/// </summary>
public class XLabSharedTests : IClassFixture<XLabDb>
{
    private readonly XLabDb m_Db;
    private readonly PatientHelper m_Ph = new PatientHelper();

    public XLabSharedTests(XLabDb db_)
    {
        m_Db = db_;
    }

    /// <summary>A new patient with a visit and a sample that orders GLUT, saved as the order entry screens save them.</summary>
    private Sample NewSample(Patient patient_, string lname_)
    {
        // "<AUTO>" asks the save to generate the number; the read-back test checks that MRN and
        // accession come back as digits only.
        patient_.pt_mrn.Set("<AUTO>");
        patient_.pt_fname.Set("Ann");
        patient_.pt_lname.Set(lname_);
        patient_.pt_dob.Set(new DateTime(1980, 5, 6));
        patient_.pt_sex.Set("F");
        // Each parent is saved before its child is added to it.
        Assert.True(m_Ph.savePatient(patient_));
        Visit visit = m_Ph.addNewVisit(patient_);
        visit.v_id.Set("<AUTO>");
        visit.v_type.Set(2);
        visit.insurance.vins_spolocy.Set("POL-9");
        Assert.True(m_Ph.saveVisit(visit));
        Sample sample = m_Ph.addNewSample(visit);
        sample.s_accno.Set("<AUTO>");
        sample.s_collected.Set(true);
        sample.s_dtcollected.Set(new DateTime(2024, 3, 1, 8, 30, 0));
        sample.s_bycollected.Set(7);
        // 601 is the GLUT test id seeded by the fixture.
        m_Ph.addSampleOrder(sample, 601);
        var icd = new ICD();
        icd.icd_code.Set("R73.9");
        sample.ICDlist.Add(icd);
        m_Ph.samplePrep(sample);
        // saveSample returns a positive value on success; updateSample follows it with true.
        Assert.True(m_Ph.saveSample(sample) > 0);
        m_Ph.updateSample(sample, true);
        return sample;
    }

    [Fact]
    public void PatientVisitAndSampleAreSavedAndReadBack()
    {
        var patient = new Patient();
        Sample sample = NewSample(patient, "Lee");
        Assert.Matches("^[0-9]+$", patient.pt_mrn.Get());
        Assert.Matches("^[0-9]+$", sample.s_accno.Get());

        Patient back = m_Ph.readBySample(sample.s_accno.Get());
        Assert.Equal("Lee", back.pt_lname.Get());
        Assert.Equal(new DateTime(1980, 5, 6), back.pt_dob.Get());
        // Race is never set, so it reads back as null, not as an empty string.
        Assert.Null(back.pt_race.Get());
        Visit visit = back.visits[0];
        Assert.Equal(patient.visits[0].v_id.Get(), visit.v_id.Get());
        Assert.Equal(2, visit.v_type.Get());
        Assert.Equal("POL-9", visit.insurance.vins_spolocy.Get());
        Sample s = back.samplist[0];
        // Assert.Same requires the flat sample list and the visit's sample list to hold the same
        // object, not copies.
        Assert.Same(s, visit.samples[0]);
        Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), s.s_dtcollected.Get());
        Assert.Equal("R73.9", s.ICDlist[0].icd_code.Get());
        Assert.Equal(601, s.orders[0].o_testid.Get());
        // The sample was saved as collected, and the order, the cup test and the result all read
        // back with status "C".
        Assert.Equal("C", s.orders[0].o_status.Get());
        Cup cup = s.cuplist[0];
        Assert.Equal(3, cup.cup_container.Get());
        Assert.Equal("C", cup.ctlist[0].ct_status.Get());
        cresults cr = cup.crlist[0];
        Assert.Equal("GLU", cr.rs_code.Get());
        Assert.Equal(cr.cr_rid.Get(), cr.resultdata.r_id.Get());
        Assert.Equal("C", cr.resultdata.r_status.Get());
        // GLU was seeded with rs_type 1 and reads back as Numeric.
        Assert.Equal(ResultTypes.Numeric, cr.resultdata.r_type);

        back.pt_fname.Set("Anna");
        // status tells savePatient the record changed; the reread then checks that the visit and
        // sample were not duplicated.
        back.status = eStatus.Modified;
        Assert.True(m_Ph.savePatient(back));
        Patient again = m_Ph.readPatient(patient.pt_mrn.Get());
        Assert.Equal("Anna", again.pt_fname.Get());
        Assert.Single(again.visits);
        Assert.Single(again.visits[0].samples);
    }

    [Fact]
    public void RangesFlagsLocksAndOrderRemoval()
    {
        var dob = new DateTime(1980, 5, 6);
        var drawn = new DateTime(2024, 3, 1);
        // Each pair is a value and its expected flag against the seeded range: 35 < 40 gives CL,
        // 65 < 70 gives L, 90 gives "", 120 > 110 gives H, 450 > 400 gives CH.
        foreach (var c in new[] { ("35", "CL"), ("65", "L"), ("90", ""), ("120", "H"), ("450", "CH") })
        {
            m_Ph.calcRefRange(dob, drawn, "F", null, 501, c.Item1, "N");
            Assert.Equal(c.Item2, m_Ph.rflag);
            // rrString shows only the normal bounds, never the critical ones.
            Assert.Equal("70.0 to 110.0", m_Ph.rrString);
        }

        Sample sample = NewSample(new Patient(), "Ray");
        Sample read = m_Ph.readSample(sample.s_accno.Get());
        // An order with status "S" can't be removed, but one with "O" can; removal marks both the
        // order and its cup Deleted in memory.
        read.orders[0].o_status.Set("S");
        Assert.False(m_Ph.removeSampleOrder(read, 601));
        read.orders[0].o_status.Set("O");
        Assert.True(m_Ph.removeSampleOrder(read, 601));
        Assert.Equal(eStatus.Deleted, read.orders[0].status);
        Assert.Equal(eStatus.Deleted, read.cuplist[0].status);

        var locks = new LockingHelper();
        Locking mine = locks.lockRecord(read.s_id.Get(), LockType.SAMPLE);
        Assert.Equal(LockStatus.LOCK_SUCCESS, mine.lockstatus);
        // Another user (8) trying the same record gets ALREADY_LOCKED and sees owner 7; finally
        // restores 7 even if an assert fails.
        GlobalData.Instance.mUID = 8;
        try
        {
            Locking other = locks.lockRecord(read.s_id.Get(), LockType.SAMPLE);
            Assert.Equal(LockStatus.ALREADY_LOCKED, other.lockstatus);
            Assert.Equal(7, other.lockedby.Get());
        }
        finally
        {
            GlobalData.Instance.mUID = 7;
        }
        // Once the lock is released, user 8's attempt succeeds.
        locks.releaseLock(mine);
        GlobalData.Instance.mUID = 8;
        try
        {
            Assert.Equal(LockStatus.LOCK_SUCCESS, locks.lockRecord(read.s_id.Get(), LockType.SAMPLE).lockstatus);
        }
        finally
        {
            GlobalData.Instance.mUID = 7;
        }
    }

    [Fact]
    public void MySqlHelperBindsTheCommandParameters()
    {
        var helper = new MySQLHelper();
        // The parameters stay on helper.command across queries, and the apostrophe goes in bound,
        // not spliced into the SQL.
        helper.command.Parameters.AddWithValue("@Code", "O'Neil");
        helper.command.Parameters.AddWithValue("@Cmt", "shared");
        int id = helper.InsertQuery("Insert Into comments Set cmt_code = @Code, cmt_cmt = @Cmt, cmt_type = 2");
        Assert.True(id > 0);
        // Dropping @Cmt leaves only @Code for the select.
        helper.command.Parameters.RemoveAt(1);
        DataTable dt = helper.dtQuery("Select cmt_cmt From comments Where cmt_code = @Code");
        Assert.Equal("shared", dt.Rows[0][0]);
        // A failing insert returns -1 instead of throwing.
        Assert.Equal(-1, helper.InsertQuery("Insert Into no_such_table Set x = @Code"));
        helper.Disconnect();
    }
}
