/*
 * A form where the user ticks which drug data to output and picks a destination. When shown, it
 * builds the destination list (Screen first, then eMail if a mail server is configured, then each
 * report printer) and binds it to cb_OutPut, showing OutName and using OutID as the value, with
 * nothing selected. The Output menu first requires a destination, marking the combo with the error
 * provider, and then at least one ticked box, showing the red label. When both are set it reveals
 * gViewer1. The Clear menu unticks every box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonControls;
using GhostViewer;
using xLabShared;

namespace xLab
{
    public partial class dPrintDrugs : Form
    {
        private enum OutPutType
        {
            Screen,
            Printer,
            eMail,
            Fax
        }

        /// <summary>
        /// One destination row in cb_OutPut. The OutID comes from different sources per type (0 for
        /// Screen, the mail server idx, a printer's rpd_id), so the same ID can appear under two
        /// types and only type tells them apart.
        /// </summary>
        private class OutPut
        {
            private OutPutType _type;
            private int? _id;
            private string _name;
            
            public OutPutType type { get { return _type; } set { _type = value; } }
            public int? OutID { get { return _id; } set { _id = value; } }
            public string OutName { get { return _name; } set { _name = value; } }


            public OutPut(){  }

            public OutPut(OutPutType type, int? id, string name)
            {
                _type = type;
                _id = id;
                _name = name;
            }
        }
        private List<OutPut> outList;
        GlobalData globalData = GlobalData.Instance;
            

        public dPrintDrugs()
        {
            InitializeComponent();
        }

        private void dPrintDrugs_Shown(object sender, EventArgs e)
        {
            setupCBoxOutput();
            gb_Selections.Visible = true;
            clearCkBoxes();
            lbl_Output.Visible = false;
        }
        /// <summary>
        /// The list order fixes the combo indexes. For example, with a mail server and two
        /// printers: Screen 0, eMail 1, printers 2 and 3. Without a mail server, the printers start
        /// at 1.
        /// </summary>
        private void setupCBoxOutput()
        {
            xDeviceHelper devHelper = new xDeviceHelper();
            outList = new List<OutPut>();
            List<xReportPrinter> printList = devHelper.readReportPrinterAll(xDeviceHelper.ePrinterLocation.Both);
            OutPut outRow = new OutPut();
            
            outRow.type = OutPutType.Screen;
            outRow.OutID = 0;
            outRow.OutName = "Screen";
            outList.Add(outRow);
            eMailHelper eMailhelper = new eMailHelper();
            eMailServer eMailed = eMailhelper.readEmailServer();
            if (eMailed != null)
            {
                outRow = new OutPut();
                outRow.type = OutPutType.eMail;
                outRow.OutID = eMailed.idx.Get();
                outRow.OutName = "eMail";
                outList.Add(outRow);
            }
            foreach (xReportPrinter print in printList)
            {
                outRow = new OutPut();
                outRow.type = OutPutType.Printer;
                outRow.OutID = print.rpd_id.Get();
                outRow.OutName = print.dev_name.Get();
                outList.Add(outRow);
            }

            BindingSource bSource = new BindingSource();
            bSource.DataSource = outList;
            cb_OutPut.DataSource = bSource.DataSource;
            cb_OutPut.DisplayMember = "OutName";
            cb_OutPut.ValueMember = "OutID";
            // Starting with no selection forces the user to pick, which the Output menu checks
            // through SelectedIndex == -1.
            cb_OutPut.SelectedIndex = -1;
        }
        /// <summary>
        /// Unticks only CheckBoxes placed directly in gb_Selections. The exact type match skips
        /// subclasses of CheckBox.
        /// </summary>
        private void clearCkBoxes()
        {
            CheckBox ckb;
            foreach (Object c in gb_Selections.Controls)
            {
                if (c.GetType() == typeof(CheckBox))
                {
                    ckb = (CheckBox)c;
                    ckb.Checked = false;
                }
            }
        }
        private void outputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cb_OutPut.SelectedIndex == -1)
            {
                err.SetError(cb_OutPut, "You must select an output to");
                return;
            }
            if (ckb_DrugClass.Checked || ckb_Drugs.Checked || ckb_ParentDrugs.Checked || ckb_Relationships.Checked || ckb_SV.Checked)
            {
                Cursor.Current = Cursors.WaitCursor;
                Common.RenderReport report = new Common.RenderReport();
                Cursor.Current = Cursors.Default;
                gViewer1.Visible = true;

            }
            else
            {
                lbl_Output.Visible = true;
            }  
        }

        private void cb_OutPut_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty string removes the "select an output" error once a destination is chosen.
            err.SetError(cb_OutPut, "");
        }

        private void ckb_CheckChanged(object sender, EventArgs e)
        {
            CheckBox ckb = (CheckBox)sender;
            // Changing a tick hides the "at least one Output" warning until the next Output click
            // checks again.
            lbl_Output.Visible = false;
        }
    }
}
