using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

// What the tests of the Definitions area do with the screens: open one through the menu, reach
// its controls, tick a grid's check box, find a grid row.
static class Ui
{
    public static Control Open(this XLabSession s_, string menu_)
    {
        s_.OpenMenu(menu_);
        return s_.Screen;
    }

    public static T Field<T>(object owner_, string name_) =>
        (T)owner_.GetType().GetField(name_, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner_);

    /// <summary>The first data row whose cell of that column holds the text.</summary>
    public static int Row(C1FlexGrid grid_, string col_, string text_) =>
        Enumerable.Range(grid_.Rows.Fixed, grid_.Rows.Count - grid_.Rows.Fixed).First(r => Convert.ToString(grid_[r, col_]) == text_);

    /// <summary>Ticks the check box cell as the space bar does.</summary>
    public static void Tick(C1FlexGrid grid_, int row_, string col_)
    {
        grid_.Select(row_, grid_.Cols[col_].Index);
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid_, new object[] { new KeyEventArgs(Keys.Space) });
    }

    static void Raise(Control c_, string on_, EventArgs e_) =>
        typeof(Control).GetMethod(on_, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e_.GetType() }, null).Invoke(c_, new object[] { e_ });

    /// <summary>A left click on the cell: the mouse moves there, goes down and up.</summary>
    public static void Click(C1FlexGrid grid_, int row_, string col_)
    {
        var e = new MouseEventArgs(MouseButtons.Left, 1, grid_.Cols[col_].Left + 3, grid_.Rows[row_].Top + 3, 0);
        Raise(grid_, "OnMouseMove", e);
        Raise(grid_, "OnMouseDown", e);
        Raise(grid_, "OnMouseUp", e);
    }

    /// <summary>Types the text into the cell: the first key opens its editor, Enter closes it.</summary>
    public static void Type(C1FlexGrid grid_, int row_, string col_, string text_)
    {
        grid_.Select(row_, grid_.Cols[col_].Index);
        Raise(grid_, "OnKeyPress", new KeyPressEventArgs(text_[0]));
        grid_.Editor.Text = text_;
        typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid_, new object[] { Keys.Enter });
    }

    /// <summary>The open, visible form with this caption (a MessageBox too).</summary>
    public static Form WaitForCaption(this XLabSession s_, string caption_)
    {
        Form form = null;
        Until(() => (form = s_.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption_ && f != s_.Main))) != null);
        return form;
    }

    /// <summary>The controls of this type inside the control, at any depth.</summary>
    public static System.Collections.Generic.IEnumerable<T> All<T>(Control root_) where T : Control =>
        root_.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All<Control>(c))).OfType<T>();

    public static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++)
        {
            Assert.True(i < 300, "not there in 30 s");
            Thread.Sleep(100);
        }
    }
}
