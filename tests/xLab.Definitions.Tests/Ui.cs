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

    public static object Call(object owner_, string name_, params object[] args_) =>
        owner_.GetType().GetMethod(name_, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner_, args_);

    /// <summary>The first data row whose cell of that column holds the text.</summary>
    public static int Row(C1FlexGrid grid_, string col_, string text_) =>
        Enumerable.Range(grid_.Rows.Fixed, grid_.Rows.Count - grid_.Rows.Fixed).First(r => Convert.ToString(grid_[r, col_]) == text_);

    /// <summary>Ticks the check box cell as the space bar does.</summary>
    public static void Tick(C1FlexGrid grid_, int row_, string col_)
    {
        grid_.Select(row_, grid_.Cols[col_].Index);
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid_, new object[] { new KeyEventArgs(Keys.Space) });
    }

    public static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++)
        {
            Assert.True(i < 300, "not there in 30 s");
            Thread.Sleep(100);
        }
    }
}
