/*
 * Shows a read-only grid of selected system settings for each portal client, loaded once when
 * InitControl calls Setup. Setup reads the client list from the shared portal database, looks up
 * each client's display name, then queries that client's own database for its system_settings
 * rows. It keeps only six known setting names, giving each a readable label. The client and
 * setting tables go into one DataSet joined by a relation, and the grid shows clients as master
 * rows with each client's settings as expandable detail.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using MySqlClient;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLab.Types;
using System.ComponentModel;

namespace xLab
{
    public class cPortalMaint : UserControl, IControlInit
    {
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SysParams;

        /// <summary>
        /// Construction only builds the designer layout; no data is read until InitControl runs.
        /// </summary>
        public cPortalMaint()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = System.Drawing.Color.Transparent;

            Setup();
        }

        /// <summary>
        /// Always returns false, because nothing on this screen tracks edits.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        void Setup()
        {
            try
            {
                var ds = new DataSet("ds");

                // Settings keep ClientId as a string because the relation added later needs it to
                // match the string id column of Clients.
                var dt = new System.Data.DataTable("params");
                dt.Columns.Add("id", typeof(int));
                dt.Columns.Add("ClientId", typeof(string));
                dt.Columns.Add("Parameter", typeof(string));
                dt.Columns.Add("VALUE", typeof(string));

                var dt2 = new System.Data.DataTable("Clients");
                dt2.Columns.Add("id", typeof(string));
                dt2.Columns.Add("Client Name", typeof(string));

                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    // Get a list of all clients. This screen only works for parameters that are stored in each client's portal Db.
                    var sSql = @"
SELECT
client_id, db_name
FROM `portal`.`clients`
WHERE db_name != '_Def'
";
                    var dtClientsSysSettings = proxy.DtQuery(sSql);

                    foreach (DataRow drClient in dtClientsSysSettings.Rows)
                    {
                        // Add one row per client
                        var portalClient = PortalClientModel.FromID(drClient.ToDbString("client_id"));
                        // PortalClientModel.FromID runs a separate lookup per client to get the
                        // name shown in the master row.
                        var drClient2 = dt2.NewRow();

                        drClient2["id"] = drClient.ToDbString("client_id");
                        drClient2["Client Name"] = portalClient.Name;

                        dt2.Rows.Add(drClient2);


                        // Grab all the working data part of the system settings (*not all are used)
                        string dbName = (drClient.ToDbString("db_name") ?? string.Empty).Replace("`", "``");
                        string sGetSysSettings = $@"
SELECT
    `id`,`module_name`,`NAME`,`VALUE`
FROM
    `{dbName}`.`param`
WHERE
    `module_name` = 'system_settings'
";
                        // Group each client's settings under thei Client ID
                        var dtSysSettings = proxy.DtQuery(sGetSysSettings);
                        foreach (DataRow drSetting in dtSysSettings.Rows)
                        {
                            var dr = dt.NewRow();

                            dr["id"] = drSetting.ToInt("id", true);
                            // Each setting row is tagged with its owning client so the relation
                            // can group it under that client's master row.
                            dr["ClientId"] = drClient.ToDbString("client_id");

                            // Only the six names below produce a row; any other name, or a name
                            // that differs only in case, is skipped.
                            bool isValidRow = true;
                            switch (drSetting.ToDbString("NAME"))
                            {
                                case "carrymeds": dr["Parameter"] = "Carry forward previous medications";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                case "carryforwardvisit": dr["Parameter"] = "Carry forward previous insurance";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                case "require_insurance": dr["Parameter"] = "Require insurance based on billing type";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                case "require_icd": dr["Parameter"] = "Require at least one ICD per test order";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                case "readonly_auto_rn": dr["Parameter"] = "Prevent manual entry of Record Numbers";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                case "use_encounters": dr["Parameter"] = "Enable usage of Encounters/Visits";
                                    dr["VALUE"] = drSetting.ToDbString("VALUE");
                                    break;
                                default:
                                    isValidRow = false;
                                    break;
                            }
                            if (isValidRow)
                            {
                                dt.Rows.Add(dr);
                            }
                        }
                    }

                    // Both tables must be in the DataSet before the relation is added, since the
                    // relation looks them up by name.
                    ds.Tables.Add(dt2);
                    ds.Tables.Add(dt);

                    // The relation puts a unique constraint on Clients.id, so a client_id returned
                    // twice throws here and is caught below.
                    ds.Relations.Add("SystemSettings", ds.Tables["Clients"].Columns["id"], ds.Tables["params"].Columns["ClientId"]);

                    fg_SysParams.DataSource = ds;
                    // Binding to Clients makes client rows the top level; their settings appear
                    // only through the row detail.
                    fg_SysParams.DataMember = "Clients";
                    // The provider makes a new detail object each time the grid asks for one,
                    // whatever the row number r.
                    fg_SysParams.RowDetailProvider = delegate (C1.Win.C1FlexGrid.C1FlexGridBase g, Int32 r)
                    {
                        return new RowDetailsEx();
                    };
                    fg_SysParams.AreRowDetailsFrozen = false;
                    // The id column exists only because the grid is bound to Clients, so this line
                    // must stay after binding.
                    fg_SysParams.Cols["id"].Visible = false;

                    fg_SysParams.AutoSizeCols();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure shows only the stack trace, and the grid keeps whatever binding it
                // reached.
                MessageBox.Show("Exception: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Releases designer components before the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the menu items set shortcut keys F10, F11 and F1, and the grid starts
        /// with no columns until it is bound.
        /// </summary>
        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            saveToolStripMenuItem = new ToolStripMenuItem();
            clearToolStripMenuItem = new ToolStripMenuItem();
            helpF1ToolStripMenuItem = new ToolStripMenuItem();
            fg_SysParams = new C1.Win.C1FlexGrid.C1FlexGrid();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)fg_SysParams).BeginInit();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Dock = DockStyle.None;
            menuStrip1.GripStyle = ToolStripGripStyle.Visible;
            menuStrip1.Items.AddRange(new ToolStripItem[] { saveToolStripMenuItem, clearToolStripMenuItem, helpF1ToolStripMenuItem });
            menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(217, 24);
            menuStrip1.TabIndex = 50;
            menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.ShortcutKeys = Keys.F10;
            saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            saveToolStripMenuItem.Text = "Save(F10)";
            saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            clearToolStripMenuItem.ShortcutKeys = Keys.F11;
            clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            clearToolStripMenuItem.Text = "Clear(F11)";
            clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpF1ToolStripMenuItem
            // 
            helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            helpF1ToolStripMenuItem.ShortcutKeys = Keys.F1;
            helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // fg_SysParams
            // 
            fg_SysParams.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            fg_SysParams.Location = new System.Drawing.Point(18, 86);
            fg_SysParams.Name = "fg_SysParams";
            fg_SysParams.Size = new System.Drawing.Size(963, 485);
            fg_SysParams.TabIndex = 51;
            // 
            // cPortalMaint
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(fg_SysParams);
            Controls.Add(menuStrip1);
            Name = "cPortalMaint";
            Size = new System.Drawing.Size(1024, 720);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)fg_SysParams).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }

    /// <summary>The detail pane of a client row: its settings are the row's child rows.</summary>
    internal class RowDetailsEx : C1.Win.C1FlexGrid.C1FlexGridRowDetail
    {
    }
}
