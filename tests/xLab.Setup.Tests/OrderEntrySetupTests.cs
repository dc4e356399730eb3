using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab.Enums;
using xWidgets;
using Xunit;

[Collection("xLab")]
public class OrderEntrySetupTests
{
    private readonly XLabSession s;

    public OrderEntrySetupTests(XLabSession s_)
    {
        s = s_;
    }

    [Fact]
    public void FacilityGetsItsOrderEntryDefaultsFromTheTemplate()
    {
        s.OpenMenu("Order Entry Setup");
        Control oe = s.Screen;
        s.Run(() =>
        {
            oe.Get<GenericComboBoxEx>("gcb_Facilities").Set(1, eBsAdditions.NoDefault);
            oe.Get<GenericComboBoxEx>("gcb_CopyFrom").Set(-3, eBsAdditions.NoDefault);
            C1FlexGrid fg = oe.Get<C1FlexGrid>("fg_Demographics");
            fg[fg.FindRow("pt_primarylocation", 1, fg.Cols["Field"].Index), "Required"] = true;
            oe.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"].PerformClick();
        });
        // The facility has a copy of each row of the seeded template, with the field required
        // and shown (as order entry checks it); the template stays as it was.
        Assert.Equal(s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = -3"), s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = 1"));
        Assert.Equal("PATIENT pt_primarylocation 1", s.Scalar("SELECT GROUP_CONCAT(def_group, ' ', def_field, ' ', def_visable) FROM defaults WHERE def_facility = 1 AND def_required = 1"));
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = -3 AND def_required = 1"));
    }
}
