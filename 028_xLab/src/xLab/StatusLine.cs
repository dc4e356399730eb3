/*
 * Fills a status strip with one label per status-line record read for QSCommonEnv.Facility, then
 * adds a last label showing QSCommonEnv.mUser. Each record label keeps its record in Tag, and
 * clicking it can open a modal form chosen by type name. setStatus recolours labels found by Name,
 * so callers address a label by its record's sl_name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using xLab;
using xLab.Common;
using xLab.Types;
using xLab.Enums;
using xLab.Xml;
using xLabShared;
using prineTia.Framework;
using MySqlClient;
using Extensions;


namespace xLab {
    public partial class StatusLine : UserControl {
        public StatusLine() {
            InitializeComponent();
            setupStatusLine();
        }
        #region Public Methods
        public void setupStatusLine() {

            // Clearing first drops the designer's placeholder label and, on a repeat call, the
            // labels of an earlier build, so nothing is duplicated.
            StatusStrip.Items.Clear();

            List<StatusLineDto> statusLineDtoList =
                StatusLineModel.ReadAll(QSCommonEnv.Facility);

            foreach (var statusLine in statusLineDtoList) {
                ToolStripStatusLabel button = new ToolStripStatusLabel();
                button.Name = statusLine.sl_name;
                button.Text = statusLine.sl_text;
                // Tag carries the record to statusLabel_Click; the user label added below has no
                // Tag and no click handler.
                button.Tag = statusLine;
                button.Click += new EventHandler(statusLabel_Click);
                button.BorderSides = ToolStripStatusLabelBorderSides.All;
                button.BorderStyle = Border3DStyle.SunkenInner;
                // White on gray is the look setStatus gives INACTIVE, so every record label starts
                // inactive.
                button.BackColor = Color.White;
                button.ForeColor = Color.Gray;

                StatusStrip.Items.Add(button);
            }

            ToolStripStatusLabel button2 = new ToolStripStatusLabel();
            button2.Name = "tech";
            button2.Text = QSCommonEnv.mUser;
            button2.BorderSides = ToolStripStatusLabelBorderSides.All;
            button2.BorderStyle = Border3DStyle.SunkenInner;
            button2.BackColor = Color.White;
            button2.ForeColor = Color.Black;
            StatusStrip.Items.Add(button2);
        }


        private void statusLabel_Click(object sender, EventArgs e) {
            ToolStripItem button = (ToolStripItem)sender;

            if (button.Tag == null) {
                return;
            }

            StatusLineDto statusLine = (StatusLineDto)button.Tag;


            // Only "Dialog" goes on; "None" and any other value, null included, end the click with
            // no action.
            switch (statusLine.sl_dialogtype) {
                case "None":
                    return;
                case "Dialog":
                    break;
                default:
                    return;
            }


            if (statusLine.sl_dialog == null) {
                return;
            }

            // The type is looked up as "xLab." plus sl_dialog and needs a public constructor
            // taking sl_name and the facility. Type.GetType without an assembly name searches only
            // the calling assembly and the core library; a name it cannot find gives null, and
            // CreateInstance then throws.
            Form view = (Form)Activator.CreateInstance(
                    Type.GetType("xLab." + statusLine.sl_dialog),
                    new object[] {
                        statusLine.sl_name,
                        QSCommonEnv.Facility
                    }
                 );



            view.ShowDialog();

            return;
        }

        /// <summary>
        /// Every label whose Name equals key is recoloured, the user label too when key is "tech";
        /// an unmatched key or a state outside the four cases changes nothing.
        /// </summary>
        public void setStatus(string key, StatusState state) {
            this.InvokeIfRequired(code => {
                // The cast holds because setupStatusLine adds only ToolStripStatusLabel items.
                foreach (ToolStripStatusLabel button in StatusStrip.Items) {

                    if (button.Name == key) {
                        switch (state) {

                            case StatusState.INACTIVE:
                                button.BackColor = Color.White;
                                button.ForeColor = Color.Gray;
                                break;
                            case StatusState.ACTIVE:
                                button.BackColor = Color.Yellow;
                                button.ForeColor = Color.Black;
                                break;
                            case StatusState.ERROR:
                                button.BackColor = Color.Red;
                                button.ForeColor = Color.LightYellow;
                                break;
                            case StatusState.COMPLETED:
                                button.BackColor = Color.Green;
                                button.ForeColor = Color.White;
                                break;
                        }//switch

                    }//if

                }//foreach 
            });

        }
        #endregion
    }
}
