/*
 * Lets the user choose a label printer for this workstation, either an existing label-printer
 * device from the grid or a printer installed on this computer from the combo box, and hands the
 * choice to the caller through selectedPrinter once the form closes. The Shown handler loads both
 * sources. The grid and combo handlers keep the two choices exclusive, each clearing the other,
 * and share lastSelected and the initialize flag. The OK handler turns the active choice into an
 * xDevice, can store a new device, and can write its alias to the client record as the workstation
 * default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using prineTia.Framework;
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public partial class dSelectPrinter : Form
    {
        /// <summary>
        /// Label-printer devices in the order they were read; grid row n shows list[n - 1] because
        /// row 0 is the header.
        /// </summary>
        List<xDevice> list;
        xDeviceHelper dh;
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        List<String> models;
        GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// While true, cb_printers_SelectedIndexChanged returns at once, so code can reset the
        /// combo without re-running its checks; it stays true until the Shown handler ends.
        /// </summary>
        bool initialize = true;
        /// <summary>
        /// Grid row currently drawn with csSelected, or -1 when no grid row is chosen; btn_ok_Click
        /// uses it to index list.
        /// </summary>
        int lastSelected = -1;

        /// <summary>
        /// Read by the caller after the form closes; btn_cancel_Click sets it to null.
        /// </summary>
        public xDevice selectedPrinter { get; set; }
        public dSelectPrinter()
        {
            InitializeComponent();
        }
        private void dSelectPrinter_Shown(object sender, EventArgs e)
        {
            initialize = true;
            dh = new xDeviceHelper();
            list = dh.readDevicesByType(kvDeviceType.eLabelPrinter);

            fg_list.Cols.Count = 6;
            // Only the header row is kept, so each device is appended directly below it.
            fg_list.Rows.Count = 1;

            fg_list.Cols[1].Name = "Dev_Guid";
            fg_list.Cols[2].Name = "dev_alias";
            fg_list.Cols[3].Name = "dev_location";
            fg_list.Cols[4].Name = "dev_model";
            fg_list.Cols[5].Name = "dev_name";
            fg_list.Rows[0][2] = "Alias";
            fg_list.Rows[0][3] = "Location";
            fg_list.Rows[0][4] = "Model #";
            fg_list.Rows[0][5] = "Name";
            fg_list.Cols[1].Visible = false;
            fg_list.ExtendLastCol = true;
            foreach (xDevice device in list)
            {
                fg_list.Rows.Add();
                // A newly added row is always the last one, so Rows.Count - 1 addresses it.
                fg_list.Rows[fg_list.Rows.Count - 1]["dev_guid"] = device.dev_guid.Get();
                fg_list.Rows[fg_list.Rows.Count - 1]["dev_alias"] = device.dev_alias.Get();
                fg_list.Rows[fg_list.Rows.Count - 1]["dev_location"] = device.dev_location.ToString();
                fg_list.Rows[fg_list.Rows.Count - 1]["dev_name"] = device.dev_name.Get();
            }
            fg_list.AutoSizeCols();


            csSelected = fg_list.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_list.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

            lastSelected = -1;

            // Names of printers installed on this computer; a chosen name is later compared with
            // each device's dev_name.
            foreach(String s in PrinterSettings.InstalledPrinters)
            {
                cb_printers.Items.Add(s);
            }

            gb_AddSelected.Visible = false;
            models = new List<string>();
            // for the moment base on the two, but we should figure out how to use other models as well
            models.Add("LP2824 Plus");
            models.Add("LP 2844");
            cb_Model.DataSource = models;
            // With no model chosen, btn_ok_Click refuses to add a printer to the list until the
            // user picks one.
            cb_Model.SelectedIndex = -1;
            initialize = false;
        }

        private void cb_printers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;

            if(cb_printers.SelectedIndex == -1)
            {
                gb_AddSelected.Visible = false;
                return;
            }
            // Choosing a local printer drops any grid highlight, so only one choice is active at a
            // time.
            if(lastSelected != -1)
            {
                fg_list.Rows[lastSelected].Style = csNotSelected;
                lastSelected = -1;
            }
            String sp = cb_printers.SelectedItem.ToString();
            // A local printer whose name equals an existing device's dev_name is refused, and the
            // combo is cleared under the initialize guard so this handler does not run again.
            xDevice x = list.Find(d => d.dev_name.Get() == sp);
            if(x != null)
            {
                MessageBox.Show(String.Format("{0} is already in the xLab Label Printer List, please select it from the list", sp));
                initialize = true;
                cb_printers.SelectedIndex = -1;
                initialize = false;
                return;
            }
            gb_AddSelected.Visible = true;
            cb_AddToList.Focus();
        }

        private void fg_list_MouseUp(object sender, MouseEventArgs e)
        {
            int iRow = fg_list.MouseRow;
            int iCol = fg_list.MouseCol;

            // Clicks on the header row, on the hidden column 0, or with any position below 1 are
            // ignored.
            if (iRow < 1 || iCol < 1) return;
            if (lastSelected == iRow) return;
            if(lastSelected != -1)
            {
                fg_list.Rows[lastSelected].Style = csNotSelected;
            }
            lastSelected = iRow;
            fg_list.Rows[iRow].Style = csSelected;
            // Clearing the combo under the guard skips its handler, and the add panel is hidden
            // because a grid device needs no alias or model.
            initialize = true;
            cb_printers.SelectedIndex = -1;
            gb_AddSelected.Visible = false;
            initialize = false;
        }

        private void cb_AddToList_CheckedChanged(object sender, EventArgs e)
        {
            if(cb_AddToList.Checked)
            {
                cb_Model.Visible = true;
                cb_Model.Focus();
            }
            else
            {
                cb_Model.Visible = false;
                cb_AddToList.Focus();
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            xDevice targetPrinter = null;
            // A combo choice is checked first; otherwise the grid row in lastSelected is used.
            if (cb_printers.SelectedIndex != -1)
            {
                if (cb_AddToList.Checked)
                {
                    if (cb_Model.SelectedIndex == -1)
                    {
                        // we need a Model
                        MessageBox.Show("You must select a Model to add a Label Printer to the List");
                        return;
                    }
                    targetPrinter = addToDevices();
                }
                else
                {
                    targetPrinter = setupDevice();
                }
                selectedPrinter = targetPrinter;
            }
            else
            {
                if(lastSelected == -1)
                {
                    MessageBox.Show("You must select a Label Printer");
                    return;
                }
                // Example: clicking grid row 3 selects list[2].
                selectedPrinter = list[lastSelected - 1];
            }
            if (cb_MakeDefault.Checked)
            {
                // Stores the chosen device's alias as this workstation's label printer and mirrors
                // it in globalData so later code sees it without rereading the client.
                xClientHelper dh = new xClientHelper();
                xClient c = dh.readxClient(globalData.xLabGUID);
                c.xclient_labelprinter.Set(selectedPrinter.dev_alias.Get());
                c.status = eStatus.eModified;
                dh.writexClient(c);
                globalData.xClientLabelPrinter = c.xclient_labelprinter.Get();
            }
            this.Close();
        }
        /// <summary>
        /// Same device as setupDevice, but also written through dh so it joins the stored
        /// label-printer devices.
        /// </summary>
        private xDevice addToDevices()
        {
            xDevice d = setupDevice();
            dh.writeDevice(d);
            return d;
        }
        private xDevice setupDevice()
        {
            xDevice d = new xDevice();
            d.dev_name.Set(cb_printers.SelectedItem);
            d.dev_status = DeviceStatus.eActive;
            d.dev_type = kvDeviceType.eLabelPrinter;
            // Every call makes a new Guid, so each call yields a distinct device.
            d.dev_guid.Set(Guid.NewGuid());
            d.dev_location = DeviceLocation.eLocalNetwork;
            // The alias comes from tb_Alias, which is limited to 12 characters.
            d.dev_alias.Set(tb_Alias.Text);
            return d;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            selectedPrinter = null;
            this.Close();
        }
    }
}
