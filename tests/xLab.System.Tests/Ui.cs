using System;
using System.Linq;
using System.Windows.Forms;

/// <summary>Finds a screen's controls by name (call on the UI thread).</summary>
static class Ui
{
    public static T Get<T>(this Control root_, string name_) where T : Control => (T)root_.Controls.Find(name_, true).Single();

    public static void Press(this Control root_, string name_) => root_.Get<Button>(name_).PerformClick();

    public static void Set(this Control root_, string name_, string text_) => root_.Get<Control>(name_).Text = text_;

    /// <summary>The error the screen's ErrorProvider "err" shows at the control.</summary>
    public static string Error(this Control screen_, string name_) => ((ErrorProvider)screen_.GetType().GetField("err", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen_)).GetError(screen_.Get<Control>(name_));

    /// <summary>The first row of the grid whose cell in the column shows the value.</summary>
    public static int RowOf(this C1.Win.C1FlexGrid.C1FlexGrid grid_, string col_, string value_) =>
        Enumerable.Range(grid_.Rows.Fixed, grid_.Rows.Count - grid_.Rows.Fixed).First(r => System.Convert.ToString(grid_[r, col_]) == value_);

    public static void Save(this Control root_) => ((MenuStrip)root_.Get<MenuStrip>("menuStrip1")).Items["saveToolStripMenuItem"].PerformClick();

    /// <summary>A user's click on the named control where it shows (Post it when it opens a modal dialog).</summary>
    public static Action Aim(this Control root_, string name_) => UserClick.Aim(root_.Get<Control>(name_));

    /// <summary>A user's click on the item of the screen's menu strip (menuStrip1).</summary>
    public static Action AimMenu(this Control root_, string item_) => UserClick.Aim(root_.Get<MenuStrip>("menuStrip1").Items[item_]);

    /// <summary>A user's click on the grid's cell.</summary>
    public static Action AimCell(this C1.Win.C1FlexGrid.C1FlexGrid grid_, int row_, int col_) =>
        UserClick.Aim(grid_, new System.Drawing.Point(grid_.Cols[col_].Left + 3, grid_.Rows[row_].Top + 3));
}

static class Boxes
{
    /// <summary>The texts of the message boxes open now (Mono's MessageBoxForm), which are closed.</summary>
    public static string[] CloseMessages(XLabSession s_) => s_.Run(() =>
    {
        var boxes = Application.OpenForms.OfType<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList();
        var texts = boxes.Select(f => (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f)).ToArray();
        boxes.ForEach(f => f.Close());
        return texts;
    });

    /// <summary>Clicks the button of the message box with this caption (waits for it up to 30 s) and waits for what follows.</summary>
    public static void Answer(XLabSession s_, string caption_, string button_)
    {
        Form box = PatientsData.WaitForCaption(s_, caption_);
        s_.Run(() => UserClick.Aim(PatientsData.Find(box, b => b is Button && b.Text.Replace("&", "") == button_))());
        PatientsData.Until(() => !s_.Run(() => box.Visible));
        s_.Run(() => { }); // what the answer goes on to do
    }

    /// <summary>The texts of the message boxes that open within 10 s, which are closed.</summary>
    public static string[] WaitMessages(XLabSession s_)
    {
        string[] boxes = null;
        for (int i = 0; i < 100 && (boxes = CloseMessages(s_)).Length == 0; i++)
            System.Threading.Thread.Sleep(100);
        return boxes;
    }
}
