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
        s.Scalar("INSERT INTO defaults (def_name, def_field, def_group, def_ptype, def_labeltext, def_order, def_required, def_visable, def_facility) VALUES " +
            "('Sex', 'pt_sex', 'PATIENT', 'dtSex', 'Sex', 1, 0, 1, -3), ('Race', 'pt_race', 'PATIENT', 'dtRace', 'Race', 2, 0, 1, -3)");
        s.OpenMenu("Order Entry Setup");
        Control oe = s.Screen;
        s.Run(() =>
        {
            oe.Get<GenericComboBoxEx>("gcb_Facilities").Set(1, eBsAdditions.NoDefault);
            oe.Get<GenericComboBoxEx>("gcb_CopyFrom").Set(-3, eBsAdditions.NoDefault);
            C1FlexGrid fg = oe.Get<C1FlexGrid>("fg_Demographics");
            fg[1, "Required"] = true;
            fg[1, "Lable"] = "Gender";
            oe.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"].PerformClick();
        });
        Assert.Equal("Gender 1,Race 0", s.Scalar("SELECT GROUP_CONCAT(def_labeltext, ' ', def_required ORDER BY def_order) FROM defaults WHERE def_facility = 1"));
        Assert.Equal(2L, s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = -3 AND def_required = 0"));
    }
}
