using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab.Common;

/// <summary>
/// What the worklist tests share: the definitions and the ordered sample (Worklist.sql) loaded
/// once into the session's database with the caches that hold them read again, and the mouse
/// and keyboard on grids and controls.
/// </summary>
static class Ui
{
    private static bool s_Loaded;

    /// <summary>The files the report printer of the test client and the label printer write to.</summary>
    public static string PrintFile, LabelFile;

    public static void LoadWorklist(XLabSession xLab_)
    {
        if (s_Loaded) return;
        PrintFile = Path.Combine(xLab_.Folder, "worklist.pdf");
        LabelFile = Path.Combine(xLab_.Folder, "labels.zpl");
        xLab_.Scalar(Sql("Worklist.sql").Replace("@PRINTFILE@", PrintFile).Replace("@LABELFILE@", LabelFile));
        QSCommonEnv.xLabGUID = "{5a0c1e2f-7b3d-4c8e-9f60-1d2e3f4a5b6c}";
        SysParamsModel.ReadPersistent();
        ParamSysModel.ReadPersistent();
        ResultTypeModel.ReadPersistent();
        SampleTypeModel.ReadPersistent();
        ContainerModel.ReadPersistent();
        ResultFlagModel.ReadPersistent();
        CalculatedModel.ReadPersistent();
        ResultsModel.ReadPersistent();
        TestModel.ReadPersistent();
        WorkstationModel.ReadPersistent();
        DeviceModel.ReadPersistent();
        ReportPrinterModel.ReadPersistent();
        LabelPrinterModel.ReadPersistent();
        QcMaterialModel.ReadPersistent();
        QcDefModel.ReadPersistent();
        LocationModel.ReadPersistent();
        OETestModel.ReadPersistent();
        FacilityModel.ReadPersistent();
        s_Loaded = true;
    }

    private static string Sql(string file_) => File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file_));

    /// <summary>Orders sample n (1-9, accession 880000n) on the workstation (Sample.sql).</summary>
    public static void Order(XLabSession xLab_, int n_) => xLab_.Scalar(Sql("Sample.sql").Replace("@N", n_.ToString()));

    public static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++)
        {
            if (i > 300) throw new TimeoutException();
            System.Threading.Thread.Sleep(100);
        }
    }

    /// <summary>Presses the button of the open MessageBox with this caption.</summary>
    public static void Answer(XLabSession xLab_, string caption_, string button_)
    {
        for (int i = 0; i < 300; i++)
        {
            Form box = xLab_.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption_ && f != xLab_.Main));
            if (box != null)
            {
                xLab_.Run(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button_).PerformClick());
                return;
            }
            System.Threading.Thread.Sleep(100);
        }
        throw new TimeoutException("No message " + caption_);
    }

    public static T Field<T>(object owner_, string name_) =>
        (T)owner_.GetType().GetField(name_, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner_);

    static void Raise(Control c_, string on_, EventArgs e_) =>
        typeof(Control).GetMethod(on_, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e_.GetType() }, null).Invoke(c_, new object[] { e_ });

    /// <summary>Types the text into the box and leaves it (its validation runs).</summary>
    public static void Enter(Control box_, string text_)
    {
        box_.Text = text_;
        Raise(box_, "OnValidating", new System.ComponentModel.CancelEventArgs());
    }

    /// <summary>A left click on the cell: the mouse moves there, goes down and up.</summary>
    public static void Click(C1FlexGrid grid_, int row_, string col_) => Click(grid_, row_, grid_.Cols[col_].Index);

    public static void Click(C1FlexGrid grid_, int row_, int col_)
    {
        var e = new MouseEventArgs(MouseButtons.Left, 1, grid_.Cols[col_].Left + 3, grid_.Rows[row_].Top + 3, 0);
        Raise(grid_, "OnMouseMove", e);
        Raise(grid_, "OnMouseDown", e);
        Raise(grid_, "OnMouseUp", e);
    }

    /// <summary>Types the text into the cell: the first key opens its editor, Enter closes it.</summary>
    public static void Type(C1FlexGrid grid_, int row_, string col_, string text_)
    {
        grid_.Select(row_, grid_.Cols.IndexOf(col_));
        grid_.Focus();
        Raise(grid_, "OnKeyPress", new KeyPressEventArgs(text_[0]));
        grid_.Editor.Text = text_;
        typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid_, new object[] { Keys.Enter });
    }

    /// <summary>The data row of the grid whose column holds the value.</summary>
    public static int Find(C1FlexGrid grid_, string col_, string value_)
    {
        for (int i = 1; i < grid_.Rows.Count; i++)
            if (Convert.ToString(grid_[i, col_]) == value_) return i;
        return -1;
    }
}
