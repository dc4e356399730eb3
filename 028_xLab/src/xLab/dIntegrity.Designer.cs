namespace xLab
{
    partial class dIntegrity
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_Go = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lbl_Samples = new System.Windows.Forms.Label();
            this.pb_Samples = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.lbl_CheckComplete = new System.Windows.Forms.Label();
            this.pb_detail = new System.Windows.Forms.ProgressBar();
            this.lbl_detail = new System.Windows.Forms.Label();
            this.btn_SetReviewed = new System.Windows.Forms.Button();
            this.ckb_Soutlist = new System.Windows.Forms.CheckBox();
            this.ckb_DeletedWorklist = new System.Windows.Forms.CheckBox();
            this.ckb_Consistancy = new System.Windows.Forms.CheckBox();
            this.ckb_16Bug = new System.Windows.Forms.CheckBox();
            this.ckb_MissingCups = new System.Windows.Forms.CheckBox();
            this.ckb_XtestResult = new System.Windows.Forms.CheckBox();
            this.ckb_PrintOrder = new System.Windows.Forms.CheckBox();
            this.ckb_Defaults = new System.Windows.Forms.CheckBox();
            this.ckb_SamplesReviewed = new System.Windows.Forms.CheckBox();
            this.ckb_ReviewedConsistancy = new System.Windows.Forms.CheckBox();
            this.btn_SetAlreadyOutput = new System.Windows.Forms.Button();
            this.ckb_OrderPhysician = new System.Windows.Forms.CheckBox();
            this.lbl_CheckLog = new System.Windows.Forms.Label();
            this.ckb_OutputToReviewed = new System.Windows.Forms.CheckBox();
            this.cb_Device = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ckb_SampleFixAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Go
            // 
            this.btn_Go.Location = new System.Drawing.Point(400, 455);
            this.btn_Go.Name = "btn_Go";
            this.btn_Go.Size = new System.Drawing.Size(75, 23);
            this.btn_Go.TabIndex = 0;
            this.btn_Go.Text = "Start";
            this.btn_Go.UseVisualStyleBackColor = true;
            this.btn_Go.Click += new System.EventHandler(this.btn_Go_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(12, 455);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_Samples
            // 
            this.lbl_Samples.AutoSize = true;
            this.lbl_Samples.Location = new System.Drawing.Point(19, 85);
            this.lbl_Samples.Name = "lbl_Samples";
            this.lbl_Samples.Size = new System.Drawing.Size(102, 13);
            this.lbl_Samples.TabIndex = 5;
            this.lbl_Samples.Text = "Processing Samples";
            this.lbl_Samples.Visible = false;
            // 
            // pb_Samples
            // 
            this.pb_Samples.Location = new System.Drawing.Point(144, 80);
            this.pb_Samples.Name = "pb_Samples";
            this.pb_Samples.Size = new System.Drawing.Size(351, 23);
            this.pb_Samples.TabIndex = 7;
            this.pb_Samples.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 18);
            this.label1.TabIndex = 8;
            this.label1.Text = "DataBase Integrity Check";
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(400, 426);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 9;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Visible = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // lbl_CheckComplete
            // 
            this.lbl_CheckComplete.AutoSize = true;
            this.lbl_CheckComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CheckComplete.Location = new System.Drawing.Point(284, 24);
            this.lbl_CheckComplete.Name = "lbl_CheckComplete";
            this.lbl_CheckComplete.Size = new System.Drawing.Size(211, 20);
            this.lbl_CheckComplete.TabIndex = 10;
            this.lbl_CheckComplete.Text = "Integrity Check Complete";
            this.lbl_CheckComplete.Visible = false;
            // 
            // pb_detail
            // 
            this.pb_detail.Location = new System.Drawing.Point(144, 109);
            this.pb_detail.Name = "pb_detail";
            this.pb_detail.Size = new System.Drawing.Size(351, 23);
            this.pb_detail.TabIndex = 11;
            // 
            // lbl_detail
            // 
            this.lbl_detail.AutoSize = true;
            this.lbl_detail.Location = new System.Drawing.Point(19, 116);
            this.lbl_detail.Name = "lbl_detail";
            this.lbl_detail.Size = new System.Drawing.Size(35, 13);
            this.lbl_detail.TabIndex = 12;
            this.lbl_detail.Text = "label2";
            // 
            // btn_SetReviewed
            // 
            this.btn_SetReviewed.Location = new System.Drawing.Point(92, 455);
            this.btn_SetReviewed.Name = "btn_SetReviewed";
            this.btn_SetReviewed.Size = new System.Drawing.Size(132, 23);
            this.btn_SetReviewed.TabIndex = 13;
            this.btn_SetReviewed.Text = "Set Already Reviewed";
            this.btn_SetReviewed.UseVisualStyleBackColor = true;
            this.btn_SetReviewed.Click += new System.EventHandler(this.btn_SetReviewed_Click);
            // 
            // ckb_Soutlist
            // 
            this.ckb_Soutlist.AutoSize = true;
            this.ckb_Soutlist.Location = new System.Drawing.Point(24, 378);
            this.ckb_Soutlist.Name = "ckb_Soutlist";
            this.ckb_Soutlist.Size = new System.Drawing.Size(202, 17);
            this.ckb_Soutlist.TabIndex = 14;
            this.ckb_Soutlist.Text = "Multiple Samples Out Duplicates Only";
            this.ckb_Soutlist.UseVisualStyleBackColor = true;
            // 
            // ckb_DeletedWorklist
            // 
            this.ckb_DeletedWorklist.AutoSize = true;
            this.ckb_DeletedWorklist.Location = new System.Drawing.Point(24, 194);
            this.ckb_DeletedWorklist.Name = "ckb_DeletedWorklist";
            this.ckb_DeletedWorklist.Size = new System.Drawing.Size(157, 17);
            this.ckb_DeletedWorklist.TabIndex = 15;
            this.ckb_DeletedWorklist.Text = "Deleted Results on Worklist";
            this.ckb_DeletedWorklist.UseVisualStyleBackColor = true;
            // 
            // ckb_Consistancy
            // 
            this.ckb_Consistancy.AutoSize = true;
            this.ckb_Consistancy.Location = new System.Drawing.Point(24, 217);
            this.ckb_Consistancy.Name = "ckb_Consistancy";
            this.ckb_Consistancy.Size = new System.Drawing.Size(83, 17);
            this.ckb_Consistancy.TabIndex = 16;
            this.ckb_Consistancy.Text = "Consistancy";
            this.ckb_Consistancy.UseVisualStyleBackColor = true;
            // 
            // ckb_16Bug
            // 
            this.ckb_16Bug.AutoSize = true;
            this.ckb_16Bug.Location = new System.Drawing.Point(24, 240);
            this.ckb_16Bug.Name = "ckb_16Bug";
            this.ckb_16Bug.Size = new System.Drawing.Size(96, 17);
            this.ckb_16Bug.TabIndex = 17;
            this.ckb_16Bug.Text = "16.0.0 Test Fix";
            this.ckb_16Bug.UseVisualStyleBackColor = true;
            // 
            // ckb_MissingCups
            // 
            this.ckb_MissingCups.AutoSize = true;
            this.ckb_MissingCups.Location = new System.Drawing.Point(24, 263);
            this.ckb_MissingCups.Name = "ckb_MissingCups";
            this.ckb_MissingCups.Size = new System.Drawing.Size(203, 17);
            this.ckb_MissingCups.TabIndex = 18;
            this.ckb_MissingCups.Text = "Missing Cups for Collected or Ordered";
            this.ckb_MissingCups.UseVisualStyleBackColor = true;
            // 
            // ckb_XtestResult
            // 
            this.ckb_XtestResult.AutoSize = true;
            this.ckb_XtestResult.Location = new System.Drawing.Point(24, 286);
            this.ckb_XtestResult.Name = "ckb_XtestResult";
            this.ckb_XtestResult.Size = new System.Drawing.Size(163, 17);
            this.ckb_XtestResult.TabIndex = 19;
            this.ckb_XtestResult.Text = "test Results Cross Reference";
            this.ckb_XtestResult.UseVisualStyleBackColor = true;
            // 
            // ckb_PrintOrder
            // 
            this.ckb_PrintOrder.AutoSize = true;
            this.ckb_PrintOrder.Location = new System.Drawing.Point(24, 309);
            this.ckb_PrintOrder.Name = "ckb_PrintOrder";
            this.ckb_PrintOrder.Size = new System.Drawing.Size(76, 17);
            this.ckb_PrintOrder.TabIndex = 20;
            this.ckb_PrintOrder.Text = "Print Order";
            this.ckb_PrintOrder.UseVisualStyleBackColor = true;
            // 
            // ckb_Defaults
            // 
            this.ckb_Defaults.AutoSize = true;
            this.ckb_Defaults.Location = new System.Drawing.Point(24, 332);
            this.ckb_Defaults.Name = "ckb_Defaults";
            this.ckb_Defaults.Size = new System.Drawing.Size(65, 17);
            this.ckb_Defaults.TabIndex = 21;
            this.ckb_Defaults.Text = "Defaults";
            this.ckb_Defaults.UseVisualStyleBackColor = true;
            // 
            // ckb_SamplesReviewed
            // 
            this.ckb_SamplesReviewed.AutoSize = true;
            this.ckb_SamplesReviewed.Location = new System.Drawing.Point(24, 355);
            this.ckb_SamplesReviewed.Name = "ckb_SamplesReviewed";
            this.ckb_SamplesReviewed.Size = new System.Drawing.Size(117, 17);
            this.ckb_SamplesReviewed.TabIndex = 22;
            this.ckb_SamplesReviewed.Text = "Samples Reviewed";
            this.ckb_SamplesReviewed.UseVisualStyleBackColor = true;
            // 
            // ckb_ReviewedConsistancy
            // 
            this.ckb_ReviewedConsistancy.AutoSize = true;
            this.ckb_ReviewedConsistancy.Location = new System.Drawing.Point(24, 401);
            this.ckb_ReviewedConsistancy.Name = "ckb_ReviewedConsistancy";
            this.ckb_ReviewedConsistancy.Size = new System.Drawing.Size(134, 17);
            this.ckb_ReviewedConsistancy.TabIndex = 23;
            this.ckb_ReviewedConsistancy.Text = "Reviewed Consistancy";
            this.ckb_ReviewedConsistancy.UseVisualStyleBackColor = true;
            // 
            // btn_SetAlreadyOutput
            // 
            this.btn_SetAlreadyOutput.Location = new System.Drawing.Point(244, 455);
            this.btn_SetAlreadyOutput.Name = "btn_SetAlreadyOutput";
            this.btn_SetAlreadyOutput.Size = new System.Drawing.Size(115, 23);
            this.btn_SetAlreadyOutput.TabIndex = 24;
            this.btn_SetAlreadyOutput.Text = "Set Already Output";
            this.btn_SetAlreadyOutput.UseVisualStyleBackColor = true;
            this.btn_SetAlreadyOutput.Click += new System.EventHandler(this.btn_SetAlreadyOutput_Click);
            // 
            // ckb_OrderPhysician
            // 
            this.ckb_OrderPhysician.AutoSize = true;
            this.ckb_OrderPhysician.Location = new System.Drawing.Point(24, 424);
            this.ckb_OrderPhysician.Name = "ckb_OrderPhysician";
            this.ckb_OrderPhysician.Size = new System.Drawing.Size(152, 17);
            this.ckb_OrderPhysician.TabIndex = 25;
            this.ckb_OrderPhysician.Text = "Sample Ordering Physician";
            this.ckb_OrderPhysician.UseVisualStyleBackColor = true;
            // 
            // lbl_CheckLog
            // 
            this.lbl_CheckLog.AutoSize = true;
            this.lbl_CheckLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CheckLog.Location = new System.Drawing.Point(19, 152);
            this.lbl_CheckLog.Name = "lbl_CheckLog";
            this.lbl_CheckLog.Size = new System.Drawing.Size(399, 26);
            this.lbl_CheckLog.TabIndex = 26;
            this.lbl_CheckLog.Text = "Check Log\r\nc:\\ProgramData\\TorsaLor\\folder\\yyyyMMddHHmmss-Accessions.txt";
            this.lbl_CheckLog.Visible = false;
            // 
            // ckb_OutputToReviewed
            // 
            this.ckb_OutputToReviewed.AutoSize = true;
            this.ckb_OutputToReviewed.Location = new System.Drawing.Point(279, 194);
            this.ckb_OutputToReviewed.Name = "ckb_OutputToReviewed";
            this.ckb_OutputToReviewed.Size = new System.Drawing.Size(125, 17);
            this.ckb_OutputToReviewed.TabIndex = 27;
            this.ckb_OutputToReviewed.Text = "Output To Reviewed";
            this.ckb_OutputToReviewed.UseVisualStyleBackColor = true;
            // 
            // cb_Device
            // 
            this.cb_Device.FormattingEnabled = true;
            this.cb_Device.Location = new System.Drawing.Point(279, 217);
            this.cb_Device.Name = "cb_Device";
            this.cb_Device.Size = new System.Drawing.Size(121, 21);
            this.cb_Device.TabIndex = 28;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ckb_SampleFixAll
            // 
            this.ckb_SampleFixAll.AutoSize = true;
            this.ckb_SampleFixAll.Location = new System.Drawing.Point(279, 263);
            this.ckb_SampleFixAll.Name = "ckb_SampleFixAll";
            this.ckb_SampleFixAll.Size = new System.Drawing.Size(91, 17);
            this.ckb_SampleFixAll.TabIndex = 29;
            this.ckb_SampleFixAll.Text = "Sample Fix All";
            this.ckb_SampleFixAll.UseVisualStyleBackColor = true;
            // 
            // dIntegrity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 499);
            this.Controls.Add(this.ckb_SampleFixAll);
            this.Controls.Add(this.cb_Device);
            this.Controls.Add(this.ckb_OutputToReviewed);
            this.Controls.Add(this.lbl_CheckLog);
            this.Controls.Add(this.ckb_OrderPhysician);
            this.Controls.Add(this.btn_SetAlreadyOutput);
            this.Controls.Add(this.ckb_ReviewedConsistancy);
            this.Controls.Add(this.ckb_SamplesReviewed);
            this.Controls.Add(this.ckb_Defaults);
            this.Controls.Add(this.ckb_PrintOrder);
            this.Controls.Add(this.ckb_XtestResult);
            this.Controls.Add(this.ckb_MissingCups);
            this.Controls.Add(this.ckb_16Bug);
            this.Controls.Add(this.ckb_Consistancy);
            this.Controls.Add(this.ckb_DeletedWorklist);
            this.Controls.Add(this.ckb_Soutlist);
            this.Controls.Add(this.btn_SetReviewed);
            this.Controls.Add(this.lbl_detail);
            this.Controls.Add(this.pb_detail);
            this.Controls.Add(this.lbl_CheckComplete);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pb_Samples);
            this.Controls.Add(this.lbl_Samples);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Go);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "dIntegrity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Integrity Check";
            this.Load += new System.EventHandler(this.dIntegrity_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_Go;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_Samples;
        private System.Windows.Forms.ProgressBar pb_Samples;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label lbl_CheckComplete;
        private System.Windows.Forms.ProgressBar pb_detail;
        private System.Windows.Forms.Label lbl_detail;
        private System.Windows.Forms.Button btn_SetReviewed;
        private System.Windows.Forms.CheckBox ckb_Soutlist;
        private System.Windows.Forms.CheckBox ckb_DeletedWorklist;
        private System.Windows.Forms.CheckBox ckb_Consistancy;
        private System.Windows.Forms.CheckBox ckb_16Bug;
        private System.Windows.Forms.CheckBox ckb_MissingCups;
        private System.Windows.Forms.CheckBox ckb_XtestResult;
        private System.Windows.Forms.CheckBox ckb_PrintOrder;
        private System.Windows.Forms.CheckBox ckb_Defaults;
        private System.Windows.Forms.CheckBox ckb_SamplesReviewed;
        private System.Windows.Forms.CheckBox ckb_ReviewedConsistancy;
        private System.Windows.Forms.Button btn_SetAlreadyOutput;
        private System.Windows.Forms.CheckBox ckb_OrderPhysician;
        private System.Windows.Forms.Label lbl_CheckLog;
        private System.Windows.Forms.CheckBox ckb_OutputToReviewed;
        private System.Windows.Forms.ComboBox cb_Device;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox ckb_SampleFixAll;
    }
}
