/*
 * Tests that System Parameters saves valid values to sysparms and reads them back, and that it
 * refuses backup days that are not a number from 0 to 99. The round trip is checked three ways:
 * the stored row, the reopened screen, and the cached models read again.
 */
using System;
using System.Windows.Forms;
using xLab.Common;
using Xunit;

[Collection("xLab")]
public class SystemParameterTests
{
    private readonly XLabSession s;

    public SystemParameterTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void ParameterIsSavedAndReadBackAfterARestart()
    {
        s.OpenMenu("System Parameters");
        Control screen = s.Screen;
        s.Run(() =>
        {
            // 12 lies inside the accepted range of 0 to 99.
            screen.Set("tb_BackUpDays", "12");
            screen.Get<CheckBox>("ckb_Visit").Checked = true;
            screen.Get<RadioButton>("rb_LocationByName").Checked = true;
            screen.Save();
        });
        Assert.Equal("System Parameters Saved Successfully", s.Run(() => screen.Get<Label>("lbl_Feedback").Text));
        // Backup days are stored as the integer of the BackupCheck key for facility 1.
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
        // The models are read again explicitly, since they still hold the values cached before the
        // save.
        SysParamsModel.ReadPersistent();
        ParamSysModel.ReadPersistent();
        Assert.True(SysParamsModel.GetParam(SysParamsModel.SYSUseVisit, 1).sys_bool);
        // Location by name is stored as the string "name" under locationby in the lookup
        // parameters.
        Assert.Equal("name", ParamSysModel.FromType("lookup_params").ParamString("locationby"));
    }

    [Theory]
    [InlineData("x", "Must be numeric")]
    [InlineData("100", "Must be between 0 and 99")]
    public void BackupDaysOutsideTheRangeAreRefused(string days_, string error_)
    {
        s.OpenMenu("System Parameters");
        Control screen = s.Screen;
        // The error is read in the same call, right after the refused save.
        string error = s.Run(() =>
        {
            screen.Set("tb_BackUpDays", days_);
            screen.Save();
            return screen.Error("tb_BackUpDays");
        });
        Assert.Equal(error_, error);
        // The refused value never reaches the table: "x" is not numeric, and "100" is one past the
        // highest allowed value, 99.
        Assert.NotEqual(days_, Convert.ToString(s.Scalar("SELECT sys_int FROM sysparms WHERE sys_key = 'BackupCheck' AND facility = 1")));
    }
}
