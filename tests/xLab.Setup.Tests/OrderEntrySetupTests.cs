using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab.Common;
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
        // A race, a location of the facility and a label printer (Order Entry asks for one), read again as the program's refresh does.
        s.Scalar("INSERT INTO racestatic (sr_idx, sr_code, sr_desc, sr_type) VALUES (9621, 'R62', 'Race 62', 0)");
        s.Scalar("INSERT INTO locations (loc_id, loc_code, loc_name, loc_facility) VALUES (9621, 'L62', 'Clinic 62', 1)");
        s.Scalar("INSERT INTO devices (dev_id, dev_alias, dev_name, dev_type, dev_status, dev_location, dev_dir, dev_facility) VALUES (9621, 'LBL62', '/dev/null', 8, 1, 1, 2, 1); INSERT INTO labels (lpd_id, lpd_devid, lpd_model) VALUES (9621, 9621, 'ZPL')");
        s.Run(() => { foreach (var read in BuildPersistent.ModelDict.Values) read(); });
        s.OpenMenu("Order Entry Setup");
        Control oe = s.Screen;
        C1FlexGrid fg = s.Run(() => oe.Get<C1FlexGrid>("fg_Demographics"));
        s.Run(() =>
        {
            oe.Get<GenericComboBoxEx>("gcb_Facilities").Set(1, eBsAdditions.NoDefault);
            oe.Get<GenericComboBoxEx>("gcb_CopyFrom").Set(-3, eBsAdditions.NoDefault);
            fg[fg.FindRow("pt_primarylocation", 1, fg.Cols["Field"].Index), "Required"] = true;
        });
        // The race and location rows, clicked, list the races and the locations; one of each is picked.
        foreach (var (field, pick) in new[] { ("pt_race", "Race 62"), ("pt_primarylocation", "Clinic 62") })
            s.Run(() =>
            {
                int row = fg.FindRow(field, 1, fg.Cols["Field"].Index);
                fg.Select(row, 1);
                UserClick.Aim(fg, new Point(fg.Cols[1].Left + 3, fg.Rows[row].Top + 3))();
                var lb = oe.Get<ListBox>("lb_General");
                int i = lb.Items.Cast<DataRowView>().ToList().FindIndex(r => (string)r["Item"] == pick);
                Assert.True(lb.Visible && i > 0, field + " lists no " + pick);
                UserClick.Aim(lb, new Point(10, lb.GetItemRectangle(i).Top + 3))();
            });
        s.Run(() => oe.Get<MenuStrip>("menuStrip1").Items["saveToolStripMenuItem"].PerformClick());
        // The facility has a copy of each row of the seeded template, with the field required
        // and shown (as order entry checks it); the template stays as it was.
        Assert.Equal(s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = -3"), s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = 1"));
        Assert.Equal("PATIENT pt_primarylocation 1", s.Scalar("SELECT GROUP_CONCAT(def_group, ' ', def_field, ' ', def_visable) FROM defaults WHERE def_facility = 1 AND def_required = 1"));
        Assert.Equal(0L, s.Scalar("SELECT COUNT(*) FROM defaults WHERE def_facility = -3 AND def_required = 1"));

        // A new patient in Order Entry starts with the race and the location.
        s.OpenMenu("Order Entry");
        Control entry = s.Screen;
        s.Run(() => entry.Get<GenericComboBoxEx>("gcb_CurrentLabelPrinter").Set(9621));
        Assert.Equal("9621 9621", s.Run(() => entry.Get<GenericComboBoxEx>("cbx_Race").Get() + " " + entry.Get<LocationComboBoxEx>("lcb_Ploc").Get()));
    }
}
