/*
 * Tests the System Parameters screen through the shared session. Values are set on the UI thread
 * inside Run and saved through the menu. The results are then checked in the sysparms table, on
 * the reopened screen, and in the static models once they are re-read.
 */
using System;
using System.Windows.Forms;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class SystemParameterTests
{
    /// <summary>
    /// The session is the xUnit collection fixture for "xLab", so every test in that collection
    /// shares it and none of them run in parallel.
    /// </summary>
    private readonly XLabSession s;

    public SystemParameterTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void ParameterIsSavedAndReadBackAfterARestart()
    {
        s.OpenMenu("System Parameters");
        // The later checks in this test reuse this reference after the menu is reopened, so they
        // rely on the screen instance being kept.
        Control screen = s.Screen;
        s.Run(() =>
        {
            screen.Set("tb_BackUpDays", "12");
            screen.Get<CheckBox>("ckb_Visit").Checked = true;
            screen.Get<RadioButton>("rb_LocationByName").Checked = true;
            screen.Save();
        });
        Assert.Equal("System Parameters Saved Successfully", s.Run(() => screen.Get<Label>("lbl_Feedback").Text));
        Assert.Equal("12", Convert.ToString(s.Scalar("SELECT sys_int FROM sysparms WHERE sys_key = 'BackupCheck' AND facility = 1")));

        // A restart reads them again: the screen from the tables, the cached models too.
        s.OpenMenu("Device Setup");
        s.OpenMenu("System Parameters");
        s.Run(() =>
        {
            Assert.Equal("12", screen.Get<TextBox>("tb_BackUpDays").Text);
            Assert.True(screen.Get<CheckBox>("ckb_Visit").Checked);
            Assert.True(screen.Get<RadioButton>("rb_LocationByName").Checked);
        });
        // These models are static caches. Re-reading them makes the asserts see the saved rows
        // rather than values cached before the save.
        SysParamsModel.ReadPersistent();
        ParamSysModel.ReadPersistent();
        Assert.True(SysParamsModel.GetParam(SysParamsModel.SYSUseVisit, 1).sys_bool);
        Assert.Equal("name", ParamSysModel.FromType("lookup_params").ParamString("locationby"));
    }

    /// <summary>
    /// "x" fails the numeric check, and 100 is one past the top of the allowed 0–99 range.
    /// </summary>
    [Theory]
    [InlineData("x", "Must be numeric")]
    [InlineData("100", "Must be between 0 and 99")]
    public void BackupDaysOutsideTheRangeAreRefused(string days_, string error_)
    {
        s.OpenMenu("System Parameters");
        Control screen = s.Screen;
        string error = s.Run(() =>
        {
            screen.Set("tb_BackUpDays", days_);
            screen.Save();
            return screen.Error("tb_BackUpDays");
        });
        Assert.Equal(error_, error);
        // This only proves the refused text was not stored. An earlier value, such as 12, may
        // remain.
        Assert.NotEqual(days_, Convert.ToString(s.Scalar("SELECT sys_int FROM sysparms WHERE sys_key = 'BackupCheck' AND facility = 1")));
    }

    [Fact]
    public void ReportOptionsShowTheSampleAndScreenOrdersInTheirOwnBoxes()
    {
        // A system with neither pain management nor drug screen: the sample report comes first, the screen second.
        s.Scalar("INSERT INTO paramsys (type, `key`, value) VALUES ('report_order', 'xl_sample', '1'), ('report_order', 'xl_screen', '2')");
        try
        {
            s.OpenMenu("System Parameters");
            Control screen = s.Screen;
            Assert.Equal("1", s.Run(() => screen.Get<Control>("ntb_XL_Sample").Text));
            Assert.Equal("2", s.Run(() => screen.Get<Control>("ntb_DrugScreenOrder").Text));
        }
        finally
        {
            // Runs even when an assertion fails, so the report_order rows do not reach later tests
            // that share the database.
            s.Scalar("DELETE FROM paramsys WHERE type = 'report_order'");
        }
    }
}
