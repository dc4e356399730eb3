using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

[Collection("xLab")]
public class InstrumentTests
{
    private readonly XLabSession s;

    public InstrumentTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>An analyzer as its registration leaves it (device and instrument rows), with nothing set up yet.</summary>
    private void Register(int id_, string name_)
    {
        s.Scalar($"INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES ({id_}, '{name_}', '{name_}', 1, 1, 1, 1, 1)");
        s.Scalar($"INSERT INTO instruments (inst_id, inst_devid, inst_type, inst_referenceby, inst_attributes, inst_wstype) VALUES ({id_}, {id_}, 1, 0, 0, 1)");
    }

    /// <summary>Types into a cell as a user does: the grid's editor opens, takes the text and closes.</summary>
    private static void Type(C1FlexGrid grid_, int row_, string col_, string text_)
    {
        grid_.Select(row_, grid_.Cols.IndexOf(col_));
        typeof(C1FlexGridBase).GetMethod("StartEditing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid_, new object[] { row_, grid_.Cols.IndexOf(col_), text_ });
        grid_.FinishEditing();
    }

    [Fact]
    public void InstrumentIsAddedWithATestEquate()
    {
        Register(9701, "Chem Analyzer");
        s.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (9701, 'GLU', 'Glucose')");
        s.OpenMenu("Instrument Setup");
        Control screen = s.Screen;
        s.Run(() =>
        {
            var instruments = screen.Get<C1FlexGrid>("fg_Instruments");
            instruments.Select(instruments.RowOf("inst_name", "Chem Analyzer"), 4);
            screen.Get<ComboBox>("cb_ReferenceBy").SelectedIndex = 1;
            screen.Get<CheckBox>("cb_UseUnits").Checked = true;
            screen.Press("btn_Update");
            screen.Press("btn_TestCodes");
            var tests = screen.Get<C1FlexGrid>("fg_Tests");
            Type(tests, tests.RowOf("Code", "GLU"), "Instrument Code", "GLU-A");
            // Saved twice, as a user who saves again before leaving: the equate is stored once.
            screen.Save();
            screen.Save();
        });
        Assert.Equal("1,32", s.Scalar("SELECT CONCAT(inst_referenceby, ',', inst_attributes) FROM instruments WHERE inst_id = 9701"));
        Assert.Equal("GLU-A", s.Scalar("SELECT GROUP_CONCAT(icode) FROM testequate WHERE instid = 9701 AND tsid = 9701"));

        // Opened again, the instrument shows the test's code as chosen.
        s.OpenMenu("System Parameters");
        s.OpenMenu("Instrument Setup");
        s.Run(() =>
        {
            var instruments = screen.Get<C1FlexGrid>("fg_Instruments");
            instruments.Select(instruments.RowOf("inst_name", "Chem Analyzer"), 4);
            var tests = screen.Get<C1FlexGrid>("fg_Tests");
            int row = tests.RowOf("Code", "GLU");
            Assert.Equal(true, tests[row, "Select"]);
            Assert.Equal("GLU-A", tests[row, "Instrument Code"]);
        });
    }
}
