/*
 * Dialog that lets the user choose a folder, runs an xBackup dialog to write the database backup
 * there, and records a successful run as a backup event. On load it lists earlier backup events in
 * a grid that stays hidden when there are none. The folder comes from the Browse dialog or is
 * typed into tb_Path; the Backup button checks and uses the text box, not TargetPath.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using xLab;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class dBackup : Form
    {
        private string TargetPath { get; set; }

        public dBackup()
        {
            InitializeComponent();
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {

            fdb_dest.Description = "Location of xLab Database Backup";
            fdb_dest.ShowNewFolderButton = true;
            if (fdb_dest.ShowDialog()== DialogResult.OK)
            {
                tb_Path.Text = fdb_dest.SelectedPath;
                TargetPath = fdb_dest.SelectedPath;

            }
        }

        private void btn_Backup_Click(object sender, EventArgs e)
        {
            // Text shorter than two characters is ignored without a message.
            if (tb_Path.Text.Length < 2) return;
            try
            {
                if (!System.IO.Directory.Exists(tb_Path.Text))
                {
                    // The missing path becomes the exception message, caught just below so the
                    // message box can show it.
                    throw new Exception(tb_Path.Text);
                }
            }
            catch (Exception nd)
            {
                MessageBox.Show("Specify path is not valid. " + Environment.NewLine + Environment.NewLine + nd.Message.ToString(), "Invalid Directory",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            TargetPath = tb_Path.Text;
            // The backup runs modally inside xBackup; this form waits until it closes.
            global::dBackup.xBackup oBackup = new global::dBackup.xBackup(TargetPath, false, false);
            oBackup.ShowDialog();
            // A null exitCondition counts as success, and only then is an event written, using the
            // backup's own time and output file. The form closes either way.
            if (oBackup.exitCondition == null)
            {
                Events evn = new Events();
                evn.evn_dt.Set(oBackup.backupDateTime);
                evn.evn_type = eEventType.et_BackupDB;
                evn.evn_info.Set("Backed up to: " + oBackup.TargetFile);
                evn.status = eStatus.s_ok;
                EventHelper eh = new EventHelper();
                eh.writeEvent(evn);
            }
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dBackup_Load(object sender, EventArgs e)
        {
            EventHelper eh = new EventHelper();
            DateTimeHandler dth = new DateTimeHandler(); 
            List<Events> backupEvents = eh.readEvents(eEventType.et_BackupDB);
            if (backupEvents.Count != 0)
            {
                // Three columns: column 0 is hidden by the designer's ColumnInfo, columns 1 and 2
                // are named so rows can be filled by name, and row 0 holds the headings.
                fg_Previous.Cols.Count = 3;
                fg_Previous.Rows.Count = 1;
                fg_Previous.Cols[1].Name = "evn_dt";
                fg_Previous.Cols[2].Name = "evn_info";
                fg_Previous.Rows[0][1] = "Date Time";
                fg_Previous.Rows[0][2] = "Information";
                foreach (Events el in backupEvents)
                {
                    // Each event appends one row, which is then filled through the last row index.
                    fg_Previous.Rows.Add();
                    fg_Previous.Rows[fg_Previous.Rows.Count-1]["evn_dt"] = dth.convertdbDateTime2str(el.evn_dt.Get());
                    fg_Previous.Rows[fg_Previous.Rows.Count - 1]["evn_info"] = el.evn_info.Get();
                }
                fg_Previous.ExtendLastCol = true;
                fg_Previous.AllowEditing = false;
                // The group box starts hidden in the designer and is shown only when at least one
                // backup event exists.
                gb_FG.Visible = true;
            }
                        
        }
    }
}
