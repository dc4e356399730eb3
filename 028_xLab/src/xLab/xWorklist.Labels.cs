/*
 * Shows a given list of containers in a grid and prints labels for the ones the user ticks. The
 * constructor only stores the list and the workstation; the Shown event fills the grid, then loads
 * the workstation's label printer and script into fields or, if either is unset, disables
 * printing. Row 0 of the grid holds captions, so every loop over data rows starts at 1. Printing
 * reloads each ticked row's cup by its hidden index and prints the workstation's label count of
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using prineTia.Framework;
using xLabShared;

namespace xLab
{
    public partial class dWorklistLabels : Form
    {
        /// <summary>
        /// Containers to list, one grid row each, in this order.
        /// </summary>
        private List<ReDownload> list;
        /// <summary>
        /// Supplies the printer id, the script id, the label count per container and the name used
        /// in the header text.
        /// </summary>
        private Workstation WS;
        /// <summary>
        /// Loaded in the Shown handler only when both the printer and script ids are set; the print
        /// loop uses these fields.
        /// </summary>
        private xLabelPrinter m_Printer;
        private LABLESCRIPT m_Script;
        public dWorklistLabels(List<ReDownload> list_, Workstation workstation_)
        {
            InitializeComponent();
            this.list = list_;
            this.WS = workstation_;
        }

        private void dWorklistLabels_Shown(object sender, EventArgs e)
        {
            // The warning does not stop the form: the grid is still built, and the print button is
            // disabled further down.
            if (!WS.w_labelprinter.Get().HasValue || !WS.w_labelscript.Get().HasValue)
                MessageBox.Show("You have either not selected a Worklist Label Printer or Script for this Workstation\r\nGo to Workstation Setup and select a Label Printer and Script for this Workstation.");
            CreateFG();

            if (WS.w_labelprinter.Get().HasValue)
                if (WS.w_labelscript.Get().HasValue)
                {
                    xDeviceHelper dh = new xDeviceHelper();
                    m_Printer = dh.readLabelPrinter(WS.w_labelprinter.Get().Value);
                    lblScripHelper sh = new lblScripHelper();
                    m_Script = sh.readLBLscript(WS.w_labelscript.Get().Value);
                    lbl_PrintFor.Text = "Print Labels For: " + WS.w_name.Get() + " on " + m_Printer.device.dev_Name + " using Script " + m_Script.lbl_name.Get();
                    // Returning here skips the disabling below, so Print Labels stays enabled only
                    // when both ids are set.
                    return;
                }

            lbl_PrintFor.Text = "Label Printer or Label Script missing!";
            btn_PrintLabels.Enabled = false;
        }

        private void CreateFG()
        {
            // Resetting to one row leaves only the header row before the list is added; the column
            // names set next are the keys that every later cell access uses.
            fg_ReDownload.Rows.Count = 1;
            fg_ReDownload.Cols.Count = 11;
            fg_ReDownload.Cols[0].Name = "cup_idx";
            fg_ReDownload.Cols[1].Name = "cup_sid";
            fg_ReDownload.Cols[2].Name = "Select";
            fg_ReDownload.Cols[3].Name = "Accession";
            fg_ReDownload.Cols[4].Name = "MRN";
            fg_ReDownload.Cols[5].Name = "Patient";
            fg_ReDownload.Cols[6].Name = "DOB";
            fg_ReDownload.Cols[7].Name = "Sex";
            fg_ReDownload.Cols[8].Name = "Collected";
            fg_ReDownload.Cols[9].Name = "ContaineriD";
            fg_ReDownload.Cols[10].Name = "Tests";

            fg_ReDownload.Rows[0]["Select"] = "Select";
            fg_ReDownload.Rows[0]["Accession"] = "Accession";
            fg_ReDownload.Rows[0]["MRN"] = "MRN";
            fg_ReDownload.Rows[0]["Patient"] = "Patient";
            fg_ReDownload.Rows[0]["DOB"] = "DOB";
            fg_ReDownload.Rows[0]["Sex"] = "Sex";
            fg_ReDownload.Rows[0]["Collected"] = "Collected";
            fg_ReDownload.Rows[0]["ContainerId"] = "Container ID";
            fg_ReDownload.Rows[0]["Tests"] = "Tests";

            // Typing Select as bool shows it as a check box; the print handler casts each Select
            // cell to bool, which relies on every data row being given false below.
            fg_ReDownload.Cols[2].DataType = typeof(bool);
            fg_ReDownload.Cols[0].Visible = false;
            fg_ReDownload.Cols[1].Visible = false;

            // Each new row is the last one, so Rows.Count - 1 addresses the row just added.
            foreach (ReDownload reDownload in list)
            {
                fg_ReDownload.Rows.Add();
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Select"] = false;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["cup_idx"] = reDownload.cup_idx;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["cup_sid"] = reDownload.cup_sid;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Accession"] = reDownload.Accession;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["MRN"] = reDownload.Mrn;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Patient"] = reDownload.Patient;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["DOB"] = reDownload.DOB;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Sex"] = reDownload.Sex;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Collected"] = reDownload.Collected;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["ContainerId"] = reDownload.ContainerId;
                fg_ReDownload.Rows[fg_ReDownload.Rows.Count - 1]["Tests"] = reDownload.Tests;
            }

            fg_ReDownload.ExtendLastCol = true;
            fg_ReDownload.AllowAddNew = false;
            fg_ReDownload.AllowDelete = false;
            fg_ReDownload.AllowDelete = false;
            fg_ReDownload.AutoSizeCols();
        }

        private void btn_SelectAll_Click(object sender, EventArgs e)
        {
            // Data rows start at 1 because row 0 holds the captions.
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
                fg_ReDownload.Rows[i]["Select"] = true;
        }

        private void btn_DeselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
                fg_ReDownload.Rows[i]["Select"] = false;
        }

        private void btn_PrintLabels_Click(object sender, EventArgs e)
        {
            bool select = false;
            // Stops at the first ticked row; nothing is printed if no row is ticked.
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
                if ((bool)fg_ReDownload.Rows[i]["Select"])
                {
                    select = true;
                    break;
                }

            if (!select)
            {
                MessageBox.Show("You have not selected any cups to print labels");
                return;
            }

            xDeviceHelper dh = new xDeviceHelper();
            xLabelPrinter printer = dh.readLabelPrinter(WS.w_labelprinter.Get().Value);
            lblScripHelper sh = new lblScripHelper();
            LABLESCRIPT script = sh.readLBLscript(WS.w_labelscript.Get().Value);

            LabelHelper lh = new LabelHelper(LabelHelper.LabelState.Normal);
            PatientHelper ph = new PatientHelper();

            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
                if ((bool)fg_ReDownload.Rows[i]["Select"])
                {
                    // The hidden cup_idx column carries the key used to reload the full cup record
                    // for printing.
                    int cupId = fg_ReDownload.Rows[i]["cup_idx"].OtoInt();
                    Cup cup = ph.readCup(cupId);
                    // Prints w_labelscount copies for each ticked cup; a count of 0 or less prints
                    // none for that cup.
                    for (int j = 0; j < WS.w_labelscount.Get(); j++)
                        lh.PrintLabel(cup, m_Printer, m_Script.lbl_script.Get());
                }
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}
