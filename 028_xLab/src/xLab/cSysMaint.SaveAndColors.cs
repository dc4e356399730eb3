using System;
using System.Data;
using System.Windows.Forms;
using CommonLib;
using xLabShared;
namespace xLab
{
    partial class cSysMaint
    {
        private void clearReportOptions()
        {
            CheckBox cb;
            RadioButton rb;
            TextBox tb;
            GroupBox gb;
            foreach (Control tabs in tab_Footers.Controls)
            {
                if (tabs.GetType() == typeof(GroupBox))
                {
                    gb = (GroupBox)tabs;
                    foreach (object obj in gb.Controls)
                    {
                        if (obj.GetType() == typeof(CheckBox))
                        {
                            cb = (CheckBox)obj;
                            cb.Checked = false;
                        }
                        if (obj.GetType() == typeof(TextBox))
                        {
                            tb = (TextBox)obj;
                            tb.Text = string.Empty;
                        }
                    }
                }
            }
            foreach (Control tabs in ntb_DrugScreen.Controls)
            {
                if (tabs.GetType() == typeof(GroupBox))
                {
                    gb = (GroupBox)tabs;
                    foreach (object obj in gb.Controls)
                    {
                        if (obj.GetType() == typeof(CheckBox))
                        {
                            cb = (CheckBox)obj;
                            cb.Checked = false;
                        }
                        if (obj.GetType() == typeof(RadioButton))
                        {
                            rb = (RadioButton)obj;
                            rb.Checked = false;
                        }
                    }
                }
            }
        }
        private void saveWorkstations()
        {
            this.gb_Workstation.Visible = false;
            mWortstationDirty = false;
            this.Cursor = Cursors.Default;
        }
        private void saveParams()
        {
            int backupdays = 0;
            if (!int.TryParse(tb_BackUpDays.Text, out backupdays))
            {
                err.SetError(tb_BackUpDays, "Must be numeric");
                this.Cursor = Cursors.Default;
                return;
            }
            if (backupdays > 99 || backupdays < 0)
            {
                err.SetError(tb_BackUpDays, "Must be between 0 and 99");
                this.Cursor = Cursors.Default;
                return;
            }
            thisParms = sysparms.getParms(sysparms.SYSdateformat);
            thisParms.sys_string.Set(cb_date.SelectedItem.ToString());
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SYStimeformat);
            thisParms.sys_string.Set(cb_time.SelectedItem.ToString());
            sysparms.updateParms(thisParms);
            if (cb_DefaultPO.SelectedIndex > 0)
            {
                thisParms = sysparms.getParms(sysparms.SYSDefaultPO);
                DataRow dr = dtPrintOrder.Rows[cb_DefaultPO.SelectedIndex];
                thisParms.sys_int.Set(Convert.ToInt32(dr["pid"]));
                sysparms.updateParms(thisParms);
            }
            thisParms = sysparms.getParms(sysparms.SYSCollectAll);
            if (rb_CollectBySample.Checked)
            {
                thisParms.sys_bool.Set(true);
            }
            else
            {
                thisParms.sys_bool.Set(false);
            }
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SYSUseVisit);
            thisParms.sys_bool.Set(ckb_Visit.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SYSUsePM);
            thisParms.sys_bool.Set(ckb_PainManagement.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysPmAlways);
            thisParms.sys_bool.Set(ckb_SummaryAlways.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysMedCarryForward);
            thisParms.sys_bool.Set(ckb_MedCarryForward.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysRequireMed);
            thisParms.sys_bool.Set(ckb_MedRequired.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysScreenConsistency);
            thisParms.sys_bool.Set(ckb_ScreenConsistency.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysReportReview);
            thisParms.sys_bool.Set(ckb_ReportReview.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SysResRequired);
            thisParms.sys_bool.Set(ckb_PromptResReq.Checked);
            sysparms.updateParms(thisParms);
            thisParms = sysparms.getParms(sysparms.SYSBackupCheck);
            thisParms.sys_int.Set(backupdays);
            sysparms.updateParms(thisParms);
            ParamSysHelper paramSystemHelper = new ParamSysHelper();
            prineTia.Framework.xParamDictionary lookup_params = paramSystemHelper.readParamSys("lookup_params");
            if (rb_LocationByCode.Checked)
            {
                paramSystemHelper.addOrUpdateParamSys(lookup_params, "locationby", "code");
            }
            else
            {
                paramSystemHelper.addOrUpdateParamSys(lookup_params, "locationby", "name");
            }
            if (rb_PhyByCode.Checked)
            {
                paramSystemHelper.addOrUpdateParamSys(lookup_params, "physicianby", "code");
            }
            else
            {
                paramSystemHelper.addOrUpdateParamSys(lookup_params, "physicianby", "name");
            }
            paramSystemHelper.updateOrInsertParamSys(lookup_params, "lookup_params");
            prineTia.Framework.xParamDictionary que_params = paramSystemHelper.readParamSys("que_params");
            if (rb_FaxArchive.Checked)
            {
                paramSystemHelper.addOrUpdateParamSys(que_params, "fax_action", "archive");
            }
            else
            {
                paramSystemHelper.addOrUpdateParamSys(que_params, "fax_action", "compress");
            }
            paramSystemHelper.addOrUpdateParamSys(que_params, "fax_count", ntb_FaxQueSize.Value);
            if (rb_TransArchive.Checked)
            {
                paramSystemHelper.addOrUpdateParamSys(que_params, "fenrilia_action", "archive");
            }
            else
            {
                paramSystemHelper.addOrUpdateParamSys(que_params, "fenrilia_action", "compress");
            }
            paramSystemHelper.addOrUpdateParamSys(que_params, "fenrilia_count", ntb_TransSize.Value);
            sysparms.refreshParms();
            paramSystemHelper.updateOrInsertParamSys(que_params, "que_params");
            lbl_Feedback.Text = "System Parameters Saved Successfully";
            lbl_Feedback.Visible = true;
            this.Cursor = Cursors.Default;
            mSysParmsDirty = false;
        }
        public static System.Drawing.Image ScaleImage(System.Drawing.Image image, System.Drawing.Size size)
        {
            int maxWidth = size.Width;
            int maxHeight = size.Height;
            double ratioX = (double)maxWidth / image.Width;
            double ratioY = (double)maxHeight / image.Height;
            double ratio = Math.Min(ratioX, ratioY);

            int newWidth = (int)(image.Width * ratio);
            int newHeight = (int)(image.Height * ratio);
            System.Drawing.Bitmap resized = new System.Drawing.Bitmap(newWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var graphics = System.Drawing.Graphics.FromImage(resized))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return resized;
        }
        private void SysSave_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (currentTab == tab_flags)
                saveFlags();
            if (currentTab == tab_ReportOptions)
                saveReportOptions();
            if (currentTab == Tab_Workstations)
                saveWorkstations();
            if (currentTab == tab_Parms)
                saveParams();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string helpFile = string.Format(@"{0}\Help\SystemParameters\SystemParameters.html", globalData.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(helpFile);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (ex.ErrorCode == -2147467259)
                {
                    MessageBox.Show(ex.Message);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private int isInt(string s)
        {
            int temp;
            if (!int.TryParse(s, out temp))
            {
                return -1;
            }
            return temp;
        }
        private void btn_req_BackgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = System.Drawing.ColorTranslator.FromHtml(requiredFieldBackColor);
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.requiredFieldBackColor = System.Drawing.ColorTranslator.ToHtml(colorDialog.Color);
                this.tb_RequireColor.BackColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldBackColor);
            }
        }
        private void btn_Req_ForegroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = System.Drawing.ColorTranslator.FromHtml(requiredFieldForeColor);
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.requiredFieldForeColor = System.Drawing.ColorTranslator.ToHtml(colorDialog.Color);
                this.tb_RequireColor.ForeColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldForeColor);
            }
        }

        private void btn_Selected_BackgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = System.Drawing.ColorTranslator.FromHtml(selectedFieldBackColor);
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.selectedFieldBackColor = System.Drawing.ColorTranslator.ToHtml(colorDialog.Color);
                this.tb_Selected.BackColor = System.Drawing.ColorTranslator.FromHtml(selectedFieldBackColor);
            }
        }

        private void btn_Selected_ForegroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = System.Drawing.ColorTranslator.FromHtml(selectedFieldForeColor);
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.selectedFieldForeColor = System.Drawing.ColorTranslator.ToHtml(colorDialog.Color);
                this.tb_Selected.ForeColor = System.Drawing.ColorTranslator.FromHtml(selectedFieldForeColor);
            }
        }

        private void tb_PatientComments_TextChanged(object sender, EventArgs e)
        {
            this.err.SetError(tb_PatientComments, "");
            this.mReportOptionsDirty = true;
        }

        private void tb_SampleComment_TextChanged(object sender, EventArgs e)
        {
            err.SetError(tb_SampleComment, "");
            this.mReportOptionsDirty = true;
        }

        private void ReportOptionsChanged(object sender, EventArgs e)
        {
            this.mReportOptionsDirty = true;
        }

        private void tb_BackUpDays_TextChanged(object sender, EventArgs e)
        {
            this.err.SetError(tb_BackUpDays, "");
        }

        private void tb_LogoImport_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.err.SetError(tb_LogoImport, "");
            if (string.IsNullOrEmpty(tb_LogoImport.Text))
            {
                return;
            }
            if (!System.IO.File.Exists(tb_LogoImport.Text))
            {
                err.SetError(tb_LogoImport, "Selected file does not exist");
                e.Cancel = true;
            }
        }

        private void ViewSampleReport(object sender, EventArgs e)
        {
            string printPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "ReportCache", "SampleReports");
            System.Windows.Forms.Label sampleReport = (System.Windows.Forms.Label)sender;
            if (sampleReport.Tag != null)
            {
                try
                {
                    System.Diagnostics.Process.Start(System.IO.Path.Combine(printPath, sampleReport.Tag.ToString()));
                }
                catch
                {

                }
            }

        }

        private void btn_HeaderBackground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_PatientInformation.BackColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_PatientInformation.BackColor = colorDialog.Color;
                this.tb_SampleInformation.BackColor = colorDialog.Color;
                this.tb_RequesterInformation.BackColor = colorDialog.Color;
            }

        }

        private void btn_HeaderForeground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_PatientInformation.ForeColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_PatientInformation.ForeColor = colorDialog.Color;
                this.tb_SampleInformation.ForeColor = colorDialog.Color;
                this.tb_RequesterInformation.ForeColor = colorDialog.Color;
            }
        }

        private void btn_PrescribedBackground_Click(object sender, EventArgs e)
        {
            this.setBackGroundColor(tb_Prescribed);
        }

        private void btn_PrescribedForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_Prescribed);
        }

        private void btn_ConsistentBackground_Click(object sender, EventArgs e)
        {
            this.setBackGroundColor(tb_Consistent);
        }

        private void btn_ConsistentForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_Consistent);
        }
        private void setBackGroundColor(System.Windows.Forms.TextBox tb_)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_.BackColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                tb_.BackColor = colorDialog.Color;
            }
        }
        private void setForeGroundColor(System.Windows.Forms.TextBox tb_)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_.ForeColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                tb_.ForeColor = colorDialog.Color;

            }
        }

        private void btn_NotConsistentBackground_Click(object sender, EventArgs e)
        {
            this.setBackGroundColor(tb_NotConsistent);
        }

        private void btn_NotConsistentForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_NotConsistent);
        }

        private void btn_PresentBackground_Click(object sender, EventArgs e)
        {
            setBackGroundColor(tb_Present);
        }

        private void btn_PresentForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_Present);
        }

        private void btn_NotReportedBackground_Click(object sender, EventArgs e)
        {
            this.setBackGroundColor(tb_NotReorted);
        }

        private void btn_NotReportedForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_NotReorted);
        }

        private void btn_SpecimenValidityBackground_Click(object sender, EventArgs e)
        {
            this.setBackGroundColor(tb_SpecimenValidity);
        }

        private void btn_SpecimenValidityForeground_Click(object sender, EventArgs e)
        {
            this.setForeGroundColor(tb_SpecimenValidity);
        }

        private void btn_ScreenHeaderBackground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_ScreenPatientText.BackColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_ScreenPatientText.BackColor = colorDialog.Color;
                this.tb_ScreenSampleText.BackColor = colorDialog.Color;
                this.tb_ScreenRequstorText.BackColor = colorDialog.Color;
            }
        }

        private void btn_ScreenHeaderForeground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_ScreenPatientText.ForeColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_ScreenPatientText.ForeColor = colorDialog.Color;
                this.tb_ScreenSampleText.ForeColor = colorDialog.Color;
                this.tb_ScreenRequstorText.ForeColor = colorDialog.Color;
            }
        }

        private void btn_ScreenPrescribedBackground_Click(object sender, EventArgs e)
        {
            setBackGroundColor(tb_ScreenPrescribedText);
        }

        private void btb_ScreenPrescribedForeground_Click(object sender, EventArgs e)
        {
            setForeGroundColor(tb_ScreenPrescribedText);
        }

        private void btn_ScreenSpecimenValidtyBackground_Click(object sender, EventArgs e)
        {
            setBackGroundColor(tb_ScreenSpecimenValidity);
        }

        private void btn_ScreenSpecimenValidtyForeground_Click(object sender, EventArgs e)
        {
            setForeGroundColor(tb_ScreenSpecimenValidity);
        }

        private void btn_SampleHeaderBackground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_SamplePatientText.BackColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_SamplePatientText.BackColor = colorDialog.Color;
                this.tb_SampleSampleText.BackColor = colorDialog.Color;
                this.tb_SampleRequstorText.BackColor = colorDialog.Color;
            }
        }

        private void btn_SampleHeaderForeground_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = tb_SamplePatientText.ForeColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.tb_SamplePatientText.ForeColor = colorDialog.Color;
                this.tb_SampleSampleText.ForeColor = colorDialog.Color;
                this.tb_SampleRequstorText.ForeColor = colorDialog.Color;
            }
        }

        private void btn_SamplePrescribedBackground_Click(object sender, EventArgs e)
        {
            setBackGroundColor(tb_SamplePrescribedText);
        }

        private void btb_SsamplePrescribedForeground_Click(object sender, EventArgs e)
        {
            setForeGroundColor(tb_SamplePrescribedText);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
