using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySqlClient;
using Xunit;

/// <summary>
/// The tests' own xLab database (db/load.sh) and the xQueryClient.xml that points MySqlClient at
/// it; dropped at the end.
/// </summary>
public sealed class CommonLibDb : IDisposable
{
    public readonly string Name = "test_commonlib_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "commonlib-tests-" + Guid.NewGuid().ToString("N"));

    public CommonLibDb()
    {
        TestDatabase.Load(Name, m_Folder);
    }

    public void Exec(string sql_)
    {
        using (var db = new MySqlClientProxy())
            Assert.True(db.NonQuery(sql_), sql_);
    }

    public int Insert(string sql_)
    {
        using (var db = new MySqlClientProxy())
            return db.Insert(sql_);
    }

    public int Count(string sql_)
    {
        using (var db = new MySqlClientProxy())
            return db.GetScalarInt(sql_);
    }

    public void Dispose()
    {
        using (var db = new MySqlClientProxy())
            db.NonQuery($"DROP DATABASE IF EXISTS {Name}");
        Directory.Delete(m_Folder, true);
    }
}

[CollectionDefinition("CommonLib")]
public class CommonLibCollection : ICollectionFixture<CommonLibDb>
{
}

/// <summary>What a user does to a dialog: show it as its caller does, type, click.</summary>
public static class Ui
{
    /// <summary>
    /// Shows the dialog modally, as the callers do, and runs the user's actions once it is up;
    /// the dialog closes itself through its own buttons (or is closed after a failure).
    /// </summary>
    public static void ShowDialog(Form dlg_, Action act_)
    {
        Exception error = null;
        dlg_.Shown += (s, e) => dlg_.BeginInvoke(new Action(() =>
        {
            try { act_(); }
            catch (Exception ex) { error = ex; }
            if (dlg_.Visible) dlg_.Close();
        }));
        dlg_.ShowDialog();
        if (error != null)
            throw new Exception("In the dialog: " + error.Message, error);
    }

    public static T Field<T>(object owner_, string name_) =>
        (T)owner_.GetType().GetField(name_, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner_);

    static void Raise(Control c_, string on_, EventArgs e_) =>
        typeof(Control).GetMethod(on_, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e_.GetType() }, null).Invoke(c_, new object[] { e_ });

    /// <summary>A left click on the cell: the mouse moves there, goes down and up.</summary>
    public static void Click(C1.Win.C1FlexGrid.C1FlexGrid grid_, int row_, int col_)
    {
        var e = new MouseEventArgs(MouseButtons.Left, 1, grid_.Cols[col_].Left + 3, grid_.Rows[row_].Top + 3, 0);
        Raise(grid_, "OnMouseMove", e);
        Raise(grid_, "OnMouseDown", e);
        Raise(grid_, "OnMouseUp", e);
    }

    /// <summary>Types into the grid's current cell: the first key opens the cell's editor, Enter closes it.</summary>
    public static void TypeIntoGrid(C1.Win.C1FlexGrid.C1FlexGrid grid_, string text_)
    {
        grid_.Focus();
        Raise(grid_, "OnKeyPress", new KeyPressEventArgs(text_[0]));
        Type((TextBox)grid_.Editor, text_.Substring(1));
        typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid_, new object[] { Keys.Enter });
    }

    /// <summary>Types the text into the box key by key (the keys the box refuses are dropped), then the key given.</summary>
    public static void Type(Control box_, string text_, Keys end_ = Keys.None)
    {
        box_.Focus();
        foreach (char ch in text_)
        {
            var down = new KeyEventArgs((Keys)char.ToUpperInvariant(ch));
            Raise(box_, "OnKeyDown", down);
            var press = new KeyPressEventArgs(ch);
            Raise(box_, "OnKeyPress", press);
            if (!press.Handled && box_ is TextBoxBase)
                ((TextBoxBase)box_).SelectedText = ch.ToString();
            else if (!press.Handled && box_ is ComboBox)
                ((ComboBox)box_).SelectedText = ch.ToString();
            Raise(box_, "OnKeyUp", down);
        }
        if (end_ != Keys.None)
        {
            Raise(box_, "OnKeyDown", new KeyEventArgs(end_));
            Raise(box_, "OnKeyUp", new KeyEventArgs(end_));
        }
    }
}

public static class UiWait
{
    /// <summary>
    /// Runs the user's actions on the dialog of type T that code under test opens itself
    /// (ShowDialog inside it) once it is up; returns what that code returned.
    /// </summary>
    public static R OnDialog<T, R>(Func<R> open_, Action<T> act_) where T : Form
    {
        Exception error = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (dlg == null) return;
            timer.Stop();
            try { act_(dlg); }
            catch (Exception ex) { error = ex; }
            if (dlg.Visible) dlg.Close();
        };
        timer.Start();
        R result = open_();
        timer.Dispose();
        if (error != null)
            throw new Exception("In the dialog: " + error.Message, error);
        return result;
    }
}
