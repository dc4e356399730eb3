using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab.Common;
using Xunit;
using static Ui;

// Every screen of the menu and every import dialog shows every item of its strips:
// each is placed (Placement Main) inside its strip, so a user can click it under Mono too.
[Collection("xLab")]
public class StripTests
{
    private readonly XLabSession m_xLab;

    public StripTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Fact]
    public void EveryStripItemOfTheMenusScreensAndImportsShows()
    {
        // This workstation's client row, as its installer writes it (Inquiry reads it), and an ICD-9 code.
        m_xLab.Scalar($"INSERT IGNORE INTO xclient (xclient_guid, xclient_name) VALUES ('{QSCommonEnv.xLabGUID}', 'WS1'); INSERT INTO icd (icd_code, icd_desc) VALUES ('I42', 'Old')");
        ToolStripItemCollection menu = m_xLab.Run(() => ((MenuStrip)m_xLab.Main.Controls["xMainMenu"].Controls["ts_MainMenu"]).Items);
        foreach (string[] entry in m_xLab.Rows("SELECT CONCAT(m_id, ' ', m_Item) FROM mainmenu WHERE m_Type = 'C' OR m_Parent = 507").Select(r => r.Split(' ')))
        {
            ToolStripItem item = m_xLab.Run(() => Item(menu, entry[0]));
            m_xLab.Post(() => item.PerformClick());
            Control shown = null;
            Until(() => (shown = m_xLab.Run(() => Application.OpenForms.Cast<Control>().Append(m_xLab.Screen).FirstOrDefault(c => c?.GetType().FullName == "xLab." + entry[1] && c.Visible))) != null);
            m_xLab.Run(() =>
            {
                foreach (ToolStrip strip in All<ToolStrip>(shown).Where(s => s.Visible))
                    foreach (ToolStripItem i in strip.Items.Cast<ToolStripItem>().Where(i => i.Available))
                        Assert.True(i.Placement == ToolStripItemPlacement.Main && strip.ClientRectangle.Contains(i.Bounds), entry[1] + ": " + i.Text);
            });
            if (shown is xLab.dImportProcedures procedures)
            {
                // Step 2, after the LabPak file is read: its Next shows whole inside its box.
                Directory.CreateDirectory(Path.Combine(m_xLab.Folder, "strips"));
                File.WriteAllLines(Path.Combine(m_xLab.Folder, "strips", "Procedures.exp"), new[] { "MSH|^~\\&|LABPAK|TEST||1", "OBR|1|||STRIP|Strip|", "RES|1|1||STRIP|Strip|mg|1" });
                m_xLab.Run(() =>
                {
                    Field<Button>(procedures, "btn_WebNext").PerformClick();
                    Field<TextBox>(procedures, "tb_path").Text = Path.Combine(m_xLab.Folder, "strips");
                    Field<Button>(procedures, "btn_Step1Next").PerformClick();
                    Field<Button>(procedures, "btn_ProgressNext").PerformClick();
                    Button next = Field<Button>(procedures, "btn_Step2Next");
                    Assert.True(next.Parent.ClientRectangle.Contains(next.Bounds), "step 2 Next");
                    UserClick.Aim(next);
                });
            }
            if (shown is Form dialog)
                m_xLab.Run(dialog.Close);
        }

        // ICD-9: a description changed and saved by the strip's Save is stored.
        Control icd = m_xLab.Open("ICD-9");
        C1FlexGrid grid = Field<C1FlexGrid>(icd, "fg_icd");
        m_xLab.Run(() => Type(grid, Row(grid, "Code", "I42"), "Description", "New"));
        m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(icd, "saveToolStripMenuItem"))());
        Assert.Equal("New", m_xLab.Scalar("SELECT icd_desc FROM icd WHERE icd_code = 'I42'"));
    }

    private static ToolStripItem Item(ToolStripItemCollection items_, string name_) =>
        items_.OfType<ToolStripMenuItem>().Select(i => i.Name == name_ ? i : Item(i.DropDownItems, name_)).FirstOrDefault(i => i != null);
}
