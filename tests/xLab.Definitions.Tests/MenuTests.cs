/*
 * Each Definitions menu entry is opened through the shared session and must leave a current screen
 * of the expected type. The check compares only the type's simple class name, so renaming a screen
 * class fails its row.
 */
using Xunit;

// Each maintenance screen of the Definitions area opens from its menu row (InitControl runs).
[Collection("xLab")]
public class MenuTests
{
    private readonly XLabSession m_xLab;

    public MenuTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Theory]
    [InlineData("Procedures", "cProcedures")]
    [InlineData("Calculations", "cCalcResults")]
    [InlineData("Comments", "cComments")]
    [InlineData("Interpretive Comments", "cInterpComments")]
    [InlineData("Reflex", "cReflex")]
    [InlineData("Panels", "cPanels")]
    [InlineData("Drug Setup", "cDsetup")]
    [InlineData("Bulk Test Modify", "cBulkTestModify")]
    [InlineData("Micro Dictionary", "MicroDictionary")]
    public void MaintenanceScreenOpensFromTheMenu(string menu_, string screen_)
    {
        m_xLab.OpenMenu(menu_);
        Assert.Equal(screen_, m_xLab.Screen.GetType().Name);
    }
}
