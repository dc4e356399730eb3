using System;
using System.Diagnostics;
using System.IO;
using MySqlConnector;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using Xunit;

/// <summary>
/// The tests' own xLab database, loaded from db/ by db/load.sh, and the xQueryClient.xml that
/// points MySqlClient at it (before the first proxy is made). The environment is set as the
/// program's start sets it: the logger and the caches.
/// </summary>
public sealed class XLabCommonDb : IDisposable
{
    public readonly string Name = "test_xlabcommon_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "xlabcommon-tests-" + Guid.NewGuid().ToString("N"));

    public string LogFile => Path.Combine(Folder, "xLab.log");

    /// <summary>The errors the models logged at start (loading the caches).</summary>
    public readonly string StartErrors;

    public XLabCommonDb()
    {
        TestDatabase.Load(Name, Folder);
        Logger.Options.FixedLogFile = LogFile;
        QSCommonEnv.xLog = xLogger.Instance;
        Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES (501, 'GLU', 'Glucose', 1, 0)");
        Scalar("INSERT INTO containerstatic (cs_id, cs_code, cs_name, cs_type) VALUES (3, 'RED', 'Red top', 1)");
        Scalar($"INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_type, ts_primarycontainer) VALUES ({TestId}, 'GLUT', 'Glucose test', 1, 3)");
        Scalar($"INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES ({TestId}, 501, 1)");
        BuildPersistent.ReadAllPersistent();
        StartErrors = File.Exists(LogFile) ? File.ReadAllText(LogFile) : string.Empty;
    }

    public const int TestId = 601;

    /// <summary>Saves a patient with one visit and one sample ordering test GLUT, as order entry does.</summary>
    public PatientDto NewPatient(string mrn_, string accno_)
    {
        var patient = new PatientDto { pt_mrn = mrn_, pt_lname = "Doe", pt_fname = "Jane", pt_dob = new DateTime(1970, 5, 6), pt_sex = "F", pt_facility = 1 };
        VisitDto visit = VisitModel.AddNewVisit(patient);
        visit.v_id = "V-" + mrn_;
        visit.v_dtadmit = DateTime.Today;
        visit.insurance.vins_ppolicy = "B12";
        Assert.True(PatientModel.InsertOrUpdate(patient));
        SampleDto sample = SampleModel.AddNewSample(visit);
        sample.s_accno = accno_;
        sample.s_visit = visit.v_id;
        sample.s_status = "O";
        sample.s_dtcollected = DateTime.Now;
        sample.Status = eStatus.New;
        sample.SampleOrders.Add(new OrderDto { o_testid = TestId, o_status = "O", o_priority = "RR", Status = eStatus.New });
        Assert.True(SampleModel.InsertOrUpdate(sample) > 0);
        return patient;
    }

    public object Scalar(string sql)
    {
        using (var cn = new MySqlConnection($"server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;database={Name}"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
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
public class DbCollection : ICollectionFixture<XLabCommonDb>
{
}
