using System;
using System.Windows.Forms;
using Xunit;

[Collection("xLab")]
public class DebugTests
{
    private readonly XLabSession s;
    public DebugTests(XLabSession s_) { s = s_; }

    [Fact]
    public void Dbg()
    {
        s.OpenMenu("System Parameters");
        Control screen = s.Screen;
        string r = s.Run(() =>
        {
            try { ((CommonLib.IControlInit)screen).InitControl(); } catch (Exception e) { return "INIT " + e; }
            var ms = screen.Get<MenuStrip>("menuStrip1");
            var it = ms.Items["saveToolStripMenuItem"];
            string info = $"visible={screen.Visible} msvis={ms.Visible} item={it} en={it?.Enabled} avail={it?.Available} ct={screen.GetType().GetField("currentTab", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(screen)}";
            try { screen.GetType().GetMethod("SysSave_Click", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).Invoke(screen, new object[]{null, EventArgs.Empty}); } catch (Exception e) { info += " EX " + e.InnerException; }
            return info + " fb=" + screen.Get<Label>("lbl_Feedback").Text;
        });
        System.IO.File.WriteAllText("/tmp/dbg.txt", r);
    }
}
