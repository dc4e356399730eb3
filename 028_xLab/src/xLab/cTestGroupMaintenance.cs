/*
 * User control that lists every teststatic row in a grid next to the name of its test group, with
 * the group column editable through a dropdown. The constructor only builds the controls;
 * InitControl must then run to style the menu strip and lay out and fill the grid. Hidden columns
 * keep a TestModel and the raw ids with each row, and Code and Name are read-only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xWidgets;

namespace xLab
{
    public class cTestGroupMaintenance : System.Windows.Forms.UserControl, IControlInit
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private C1FlexGrid fg_TestGroup;

        public cTestGroupMaintenance()
        {
            InitializeComponent();
        }

        public bool isDirty()
        {
            return false;
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            InitializeFg();
        }

        private void InitializeFg()
        {
            // Cutting back to one row drops rows left from an earlier load, so only header row 0
            // remains for the captions set below.
            fg_TestGroup.Rows.Count = 1;
            fg_TestGroup.Cols.Count = 6;
            fg_TestGroup.Cols[0].Name = "oTest";
            fg_TestGroup.Cols[1].Name = "ts_id";
            fg_TestGroup.Cols[2].Name = "Code";
            fg_TestGroup.Cols[3].Name = "Name";            
            fg_TestGroup.Cols[4].Name = "ts_group";
            fg_TestGroup.Cols[5].Name = "TestGroup";
            // Column 5 is the only column given an editor, and its dropdown options are read from
            // TestGroupModel when the grid is laid out, not later.
            fg_TestGroup.Cols[5].Editor = GetGroupsCb();

            fg_TestGroup.Rows[0]["Code"] = "Code";
            fg_TestGroup.Rows[0]["Name"] = "Name";
            fg_TestGroup.Rows[0]["TestGroup"] = "Test Group";
            
            using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy())
            {
                // The LEFT JOIN keeps tests whose ts_group matches no testgroup row; for those,
                // gname comes back null.
                string sql = @"
SELECT
    ts.ts_id, ts.ts_code AS 'Code',ts.ts_name AS 'Name', ts.ts_group, tg.gname AS 'TestGroup'
FROM teststatic ts
LEFT JOIN testgroup tg ON tg.idx = ts.ts_group
ORDER BY ts.ts_code  ;
";
                DataTable dt = mysql.DtQuery(sql);

                foreach (DataRow dr in dt.Rows)
                {
                    // Each test is appended and then filled through the last row index; with one
                    // header row, the first test lands at row 1.
                    fg_TestGroup.Rows.Add();
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["oTest"] = TestModel.FromTid(dr.ToInt("ts_id"));
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["ts_id"] = dr.ToInt("ts_id");
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["Code"] = dr.ToDbString("Code");
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["Name"] = dr.ToDbString("Name");
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["ts_group"] = dr.ToInt("ts_group");
                    fg_TestGroup.Rows[fg_TestGroup.Rows.Count - 1]["TestGroup"] = dr.ToDbString("TestGroup");
                }

                // These stay hidden so each row keeps its object and ids while showing only code,
                // name and group.
                fg_TestGroup.Cols["oTest"].Visible= false;
                fg_TestGroup.Cols["ts_id"].Visible= false;
                fg_TestGroup.Cols["ts_group"].Visible= false;

                // This leaves TestGroup as the only visible column the user can edit.
                fg_TestGroup.Cols["Code"].AllowEditing = false;
                fg_TestGroup.Cols["Name"].AllowEditing = false;
            }
        }

        private GenericComboBoxEx GetGroupsCb()
        {
            GenericComboBoxEx g_ComboBox = new GenericComboBoxEx();

            // The option list is loaded into the combo through ModelBs, and Set is called before
            // the combo is returned to the grid.
            var testGroups = TestGroupModel.MakeCbOptions(null);
            
            ModelBs.SetComboEx(g_ComboBox, testGroups);
            
            g_ComboBox.Set();
            return g_ComboBox;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            saveToolStripMenuItem = new ToolStripMenuItem();
            importToolStripMenuItem = new ToolStripMenuItem();
            fg_TestGroup = new C1FlexGrid();
            menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)fg_TestGroup).BeginInit();
            this.SuspendLayout();

            menuStrip1.Dock = DockStyle.None;
            menuStrip1.GripStyle = ToolStripGripStyle.Visible;
            menuStrip1.Items.AddRange(new ToolStripItem[] { saveToolStripMenuItem, importToolStripMenuItem });
            menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(271, 24);
            menuStrip1.TabIndex = 54;
            menuStrip1.Text = "menuStrip1";

            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.ShortcutKeys = Keys.F10;
            saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            saveToolStripMenuItem.Text = "Save (F10)";
            saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            saveToolStripMenuItem.Click += new EventHandler(saveToolStripMenuItem_Click);

            importToolStripMenuItem.Name = "importToolStripMenuItem";
            importToolStripMenuItem.ShortcutKeys = Keys.F1;
            importToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            importToolStripMenuItem.Text = "Help (F1)";

            fg_TestGroup.ColumnInfo = "10,1,0,0,0,95,Columns:";
            fg_TestGroup.Location = new System.Drawing.Point(27, 71);
            fg_TestGroup.Name = "fg_TestGroup";
            fg_TestGroup.Rows.DefaultSize = 19;
            fg_TestGroup.Size = new System.Drawing.Size(958, 498);
            fg_TestGroup.TabIndex = 55;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(fg_TestGroup);
            this.Controls.Add(menuStrip1);
            this.Name = "cTestGroupMaintenance";
            this.Size = new System.Drawing.Size(1024, 720);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)fg_TestGroup).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
