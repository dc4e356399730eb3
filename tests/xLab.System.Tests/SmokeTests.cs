/*
 * Each listed menu must open to a screen without any message box appearing, so Boxes.CloseMessages
 * has to come back empty.
 */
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
    [InlineData("Host Setup")]
    public void Opens(string menu_)
    {
        s.OpenMenu(menu_);
        Assert.NotNull(s.Screen);
        Assert.Empty(Boxes.CloseMessages(s));
    }
}
