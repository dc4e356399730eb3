/*
 * Extension helpers that find controls by name, through all child levels, and read a FlexGrid
 * column as text.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

/// <summary>Finds a screen's controls by name and reads its grids (call on the UI thread).</summary>
static class Ui
{
    /// <summary>
    /// Single fails when no control, or more than one, carries the name.
    /// </summary>
    public static T Get<T>(this Control root_, string name_) where T : Control => (T)root_.Controls.Find(name_, true).Single();

    /// <summary>
    /// Reads a private instance field by reflection; a wrong name leaves GetField null and fails on
    /// GetValue.
    /// </summary>
    public static T Field<T>(this object owner_, string name_) => (T)owner_.GetType().GetField(name_, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner_);

    public static void Press(this Control root_, string name_) => root_.Get<Button>(name_).PerformClick();

    public static void Set(this Control root_, string name_, string text_) => root_.Get<Control>(name_).Text = text_;

    public static string[] Column(this Control root_, string grid_, string col_)
    {
        var fg = root_.Get<C1FlexGrid>(grid_);
        // Skips the fixed header rows; Convert.ToString turns an empty cell into an empty string.
        return Enumerable.Range(fg.Rows.Fixed, fg.Rows.Count - fg.Rows.Fixed).Select(r => System.Convert.ToString(fg[r, col_])).ToArray();
    }
}
