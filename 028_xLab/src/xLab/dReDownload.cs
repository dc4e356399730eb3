/*
 * Lets the user pick containers from a list the caller supplies and sends each picked one to its
 * instrument again through DownloadAstm. The grid is built when the form is first shown, one row
 * per ReDownload in list order, with the container index kept in a hidden column so Download can
 * load each cup back with CupModel.FromId.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// Re-analysis: lists the worklist's containers; the ticked ones are downloaded to their
    /// instrument again (queued as ASTM through DownloadAstm).
    /// </summary>
    public class dReDownload : Form
    {
        private List<ReDownload> list;
        private C1FlexGrid fg_ReDownload;
        private Button btn_Download;
        private Button btn_Cancel;

        public dReDownload(List<ReDownload> list_)
        {
            InitializeComponent();
            list = list_;
        }

        private void dReDownload_Shown(object sender, EventArgs e)
        {
            // Column 0 holds cup_idx and is hidden; only columns 1 to 6 get header text in row 0.
            fg_ReDownload.Cols.Count = 7;
            fg_ReDownload.Rows.Count = 1;
            fg_ReDownload.Cols[0].Name = "cup_idx";
            fg_ReDownload.Cols[1].Name = "Select";
            fg_ReDownload.Cols[2].Name = "Accession";
            fg_ReDownload.Cols[3].Name = "Patient";
            fg_ReDownload.Cols[4].Name = "Collected";
            fg_ReDownload.Cols[5].Name = "ContainerId";
            fg_ReDownload.Cols[6].Name = "Tests";
            for (int i = 1; i < fg_ReDownload.Cols.Count; i++)
                fg_ReDownload.Rows[0][i] = fg_ReDownload.Cols[i].Name;
            // Select is boolean and every row starts false, so nothing is sent unless ticked.
            fg_ReDownload.Cols[1].DataType = typeof(bool);
            fg_ReDownload.Cols[0].Visible = false;
            foreach (ReDownload rd in list)
            {
                Row r = fg_ReDownload.Rows.Add();
                r["cup_idx"] = rd.cup_idx;
                r["Select"] = false;
                r["Accession"] = rd.Accession;
                r["Patient"] = rd.Patient;
                r["Collected"] = rd.Collected;
                r["ContainerId"] = rd.ContainerId;
                r["Tests"] = rd.Tests;
            }
            fg_ReDownload.AutoSizeCols();
        }

        private void btn_Download_Click(object sender, EventArgs e)
        {
            DownloadAstm dl = new DownloadAstm(QSCommonEnv.ws_log);
            // Row 0 is the header; each ticked row's cup is loaded by its index and passed to
            // DownloadCup on the one DownloadAstm.
            for (int i = 1; i < fg_ReDownload.Rows.Count; i++)
                if ((bool)fg_ReDownload.Rows[i]["Select"])
                    dl.DownloadCup(CupModel.FromId(fg_ReDownload.Rows[i]["cup_idx"].OtoInt(), false));
            // The form closes after the loop whether or not any row was ticked.
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            fg_ReDownload = new C1FlexGrid { Location = new Point(12, 12), Size = new Size(660, 330), Name = "fg_ReDownload" };
            btn_Download = new Button { Location = new Point(597, 352), Size = new Size(75, 23), Name = "btn_Download", Text = "Download" };
            btn_Cancel = new Button { Location = new Point(12, 352), Size = new Size(75, 23), Name = "btn_Cancel", Text = "Cancel" };
            btn_Download.Click += btn_Download_Click;
            btn_Cancel.Click += btn_Cancel_Click;
            ClientSize = new Size(684, 387);
            Controls.AddRange(new Control[] { fg_ReDownload, btn_Download, btn_Cancel });
            Name = "dReDownload";
            Text = "Re-Download";
            StartPosition = FormStartPosition.CenterParent;
            Shown += dReDownload_Shown;
        }
    }
}
