using System;
using System.Diagnostics;
using System.IO;
using MySqlConnector;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using Xunit;

/// <summary>
/// The tests' own xLab database (db/load.sh), the xQueryClient.xml that points MySqlClient at it,
/// and the rows a label job needs beside the seed: a container type with two labels, a test on the
/// seed's manual worklist, a label script for its instrument, a label printer whose device name is
/// a file (the printer here), a portal client, two insurers and two relationships. The caches are
/// read as the program's start does.
/// </summary>
public sealed class LabelsDb : IDisposable
{
    public readonly string Name = "test_labels_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "labels-tests-" + Guid.NewGuid().ToString("N"));

    public string PrinterFile => Path.Combine(Folder, "labelprinter.zpl");

    public const int TestId = 601;

    public const string Script = "/* specimen label */\nPatName(12,'PLNFN') ' ' Sex()\nLabNo(8,'RJZF') // accession\nBarCode(LabNo(8,'LJ'),'BC39',40)\nTube() TestList(3)";

    public LabelsDb()
    {
        TestDatabase.Load(Name, Folder);
        Logger.Options.FixedLogFile = Path.Combine(Folder, "xLab.log");
        QSCommonEnv.xLog = xLabShared.xLogger.Instance;
        // The ordering clinic, facility 2, is a client of the laboratory (facility 1).
        Scalar("INSERT INTO facilities (fid, fcode, fname, ftype, fobs) VALUES (2, 'BAY', 'Bay Clinic', 3, 0)");
        Scalar("INSERT INTO facilitytoclient (client, clienttype, facility) VALUES (2, 1, 1)");
        Scalar("INSERT INTO sysparms (sys_key, sys_int, facility) VALUES ('DefaultPO', 1, 2)");
        Scalar("INSERT INTO containerstatic (cs_id, cs_code, cs_name, cs_type, cs_labels, cs_volume) VALUES (3, 'RED', 'Red top', 1, 2, 1000)");
        Scalar($"INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer, ts_volume) VALUES ({TestId}, 'GLUT', 'Glucose test', 1, 3, 100)");
        Scalar($"INSERT INTO xref_wstotest (x_wid, x_testid) VALUES (1, {TestId})");
        Scalar("INSERT INTO lblscript (lbl_id, lbl_facility, lbl_inst, lbl_name, lbl_script) VALUES (1, 1, 1, 'Specimen', @v)", Script);
        Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES (2, 'LBL1', @v, 8, 1, 1, 2, 1)", PrinterFile);
        Scalar("INSERT INTO labels (lpd_id, lpd_devid, lpd_model) VALUES (1, 2, 'ZPL')");
        Scalar("INSERT INTO xportalclient (ClientId, ClientUid, Name, Addr1, City, State, Zip) VALUES ('100', 'CU100', 'Bay Clinic', '1 Main St', 'Naples', 'FL', '34145')");
        Scalar("INSERT INTO insurance (ins_id, ins_name) VALUES (1, 'First Mutual'), (2, 'Second Union')");
        Scalar("INSERT INTO relationships (rel_id, rel_code) VALUES (91, 'SELF'), (92, 'SPOUSE')");
        BuildPersistent.ReadAllPersistent();
        BuildPersistent.ReadPortalPersistent();
        QSCommonEnv.SetDateTimeFormat(1);
        // What the workstation's xclient row gives: labels printed here, on printer LBL1.
        QSCommonEnv.xClientFlags = QSCommonEnv.XLABELS;
        QSCommonEnv.xClientLabelPrinter = "LBL1";
    }

    /// <summary>Saves a patient with one visit and one sample, the tests ordered as order entry
    /// orders them: each test added to the sample, the business rules make the cups.</summary>
    public PatientDto NewPatient(string mrn_, string accno_)
    {
        var patient = new PatientDto { pt_mrn = mrn_, pt_lname = "Doe", pt_fname = "Jane", pt_dob = new DateTime(1970, 5, 6), pt_sex = "F", pt_facility = 2 };
        VisitDto visit = VisitModel.AddNewVisit(patient);
        visit.v_id = "V-" + mrn_;
        visit.v_dtadmit = DateTime.Today;
        Assert.True(PatientModel.InsertOrUpdate(patient));
        SampleDto sample = SampleModel.AddNewSample(visit);
        sample.s_accno = accno_;
        sample.s_visit = visit.v_id;
        sample.s_status = "O";
        sample.Status = eStatus.New;
        Assert.Equal(eAddTestErrors.None, SampleModel.AddOrderToSample(sample, TestId, 2));
        BusinessRules.ApplyBusinessRules(patient, visit, sample, eOrderSource.xLab);
        Assert.True(SampleModel.InsertOrUpdate(sample) > 0);
        return patient;
    }

    public object Scalar(string sql, string value = null)
    {
        using (var cn = new MySqlConnection($"server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;database={Name}"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cmd.Parameters.AddWithValue("@v", value);
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public void Dispose()
    {
        Scalar($"DROP DATABASE IF EXISTS {Name}");
        Directory.Delete(Folder, true);
    }
}

[CollectionDefinition("db")]
public class DbCollection : ICollectionFixture<LabelsDb>
{
}
