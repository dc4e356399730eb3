using System;
using System.IO;
using System.Linq;
using System.Text;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using Xunit;

[Collection("db")]
public class JobTests
{
    private readonly XLabCommonDb m_Db;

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
        Assert.Contains((System.Collections.Generic.List<UserDto>)BuildPersistent.GetModelFunc(kvPersistent.USER)(), u => u.ucode == "ADMIN");
    }

    [Fact]
    public void UserLogsInWithTheRightsOfItsGroup()
    {
        UserDto user = UserModel.ReadUser("ADMIN");
        QSCommonEnv.mUID = user.UID;
        QSCommonEnv.mGroup = user.ugroup;
        QSCommonEnv.SetPermissions();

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
        Assert.Contains(menu, m => m.m_Item == (string)m_Db.Scalar("SELECT m_Item FROM mainmenu WHERE m_Parent <> 0 LIMIT 1"));
    }

    [Fact]
    public void SavedGeneReadsBackIntoTheCache()
    {
        Assert.True(GeneModel.InsertOrUpdate(new System.Collections.Generic.List<GeneDto> { new GeneDto { name = "BRCA1", cpt = "81162" } }));
        GeneModel.ReadPersistent();
        Assert.Contains(GeneModel.Persistent, g => g.name == "BRCA1" && g.cpt == "81162");
    }

    [Fact]
    public void PatientVisitSampleAndOrderSaveAndReadBack()
    {
        PatientDto saved = m_Db.NewPatient("MRN-SAVE", "ACC-SAVE");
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
        Assert.Equal(saved.Visits[0].Samples[0].SampleOrders[0].o_id, order.o_id);
        // The same patient found through its sample.
        Assert.Equal("MRN-SAVE", PatientModel.Read(sample.s_id, ePatientRead.SampleId).pt_mrn);
    }

    [Fact]
    public void ReportRendersToFile()
    {
        m_Db.NewPatient("MRN-RPT", "ACC-RPT");
        PatientDto patient = PatientModel.Read("ACC-RPT", ePatientRead.SampleAccno, eModelFlags.All);

        using (Stream report = new RenderReport().renderSeparateReports(patient, -1, RReportType.Final))
        {
            string file = Path.Combine(m_Db.Folder, "report.pdf");
            APFileIO.StreamToFile(report, m_Db.Folder, "report.pdf");
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("ACC-RPT", pdf);
            Assert.Contains("Doe", pdf);
        }
    }
}
