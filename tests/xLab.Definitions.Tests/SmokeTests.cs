using System;
using System.Windows.Forms;
using xLab;
using Xunit;

[Collection("xLab")]
public class SmokeTests
{
    private readonly XLabSession s;
    public SmokeTests(XLabSession s_) { s = s_; }

    [Theory]
    [InlineData("Procedures")]
    [InlineData("Calculations")]
    [InlineData("Interpretive Comments")]
    [InlineData("Comments")]
    [InlineData("Reflex")]
    [InlineData("Panels")]
    [InlineData("Bulk Test Modify")]
    [InlineData("Micro Dictionary")]
    [InlineData("Drug Setup")]
    public void Opens(string text)
    {
        s.OpenMenu(text);
        Assert.NotNull(s.Screen);
        System.Threading.Thread.Sleep(1500);
        s.Run(() => { var b = s.Main.Bounds; var bmp = new System.Drawing.Bitmap(b.Width, b.Height); using (var g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(b.Location, System.Drawing.Point.Empty, b.Size); bmp.Save("/tmp/def/" + text.Replace(" ","") + ".png"); });
    }
}
