using Xunit;

[Collection("xLab")]
public class SmokeTests
{
    private readonly XLabSession s;
    public SmokeTests(XLabSession s_) { s = s_; }

    [Theory]
    [InlineData("System Parameters")]
    [InlineData("Device Setup")]
    [InlineData("Web Portal")]
    [InlineData("Instrument Setup")]
    [InlineData("Portal Clients")]
    public void Opens(string menu_)
    {
        s.OpenMenu(menu_);
        Assert.NotNull(s.Screen);
        System.IO.File.AppendAllText("/tmp/smoke.txt", menu_ + ": " + string.Join(" || ", Boxes.CloseMessages(s)) + "\n");
    }
}
