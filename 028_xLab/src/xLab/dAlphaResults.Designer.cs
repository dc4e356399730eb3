namespace xLab
{
    partial class dAlphaResults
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dAlphaResults));
            this.fg_Devices = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Alpha = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_Instructions = new System.Windows.Forms.Label();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.lbl_Error = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_NewAlphaResult = new System.Windows.Forms.GroupBox();
            this.lbl_NewAlphaResult = new System.Windows.Forms.Label();
            this.btn_NewResultSave = new System.Windows.Forms.Button();
            this.btn_NewResultCancel = new System.Windows.Forms.Button();
            this.tb_NewResultDescription = new System.Windows.Forms.TextBox();
            this.tb_NewResultCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gcb_AlphaResults = new xWidgets.GenericComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.gcb_DeviceCopyFrom = new xWidgets.GenericComboBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Devices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).BeginInit();
            this.gb_NewAlphaResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // fg_Devices
            // 
            this.fg_Devices.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Devices.Location = new System.Drawing.Point(12, 87);
            this.fg_Devices.Name = "fg_Devices";
            this.fg_Devices.Rows.DefaultSize = 19;
            this.fg_Devices.Size = new System.Drawing.Size(305, 240);
            this.fg_Devices.TabIndex = 2;
            this.fg_Devices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Devices_MouseUp);
            // 
            // fg_Alpha
            // 
            this.fg_Alpha.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Width:75;}\t2{Width:250;}\t3{Width:75;}\t";
            this.fg_Alpha.Location = new System.Drawing.Point(323, 102);
            this.fg_Alpha.Name = "fg_Alpha";
            this.fg_Alpha.Rows.DefaultSize = 19;
            this.fg_Alpha.Size = new System.Drawing.Size(490, 225);
            this.fg_Alpha.TabIndex = 3;
            this.fg_Alpha.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Alpha_MouseEnterCell);
            this.fg_Alpha.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Alpha_AfterEdit);
            this.fg_Alpha.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_Alpha_ValidateEdit);
            this.fg_Alpha.KeyUpEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.fg_Alpha_KeyUpEdit);
            this.fg_Alpha.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Alpha_CellChanged);
            this.fg_Alpha.RowValidating += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Alpha_RowValidating);
            this.fg_Alpha.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fg_Alpha_KeyUp);
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Title.Location = new System.Drawing.Point(12, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(39, 16);
            this.lbl_Title.TabIndex = 4;
            this.lbl_Title.Text = "Title";
            this.lbl_Title.Visible = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(142, 515);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_Instructions
            // 
            this.lbl_Instructions.AutoSize = true;
            this.lbl_Instructions.Location = new System.Drawing.Point(480, 515);
            this.lbl_Instructions.Name = "lbl_Instructions";
            this.lbl_Instructions.Size = new System.Drawing.Size(61, 13);
            this.lbl_Instructions.TabIndex = 6;
            this.lbl_Instructions.Text = "Instructions";
            this.lbl_Instructions.Visible = false;
            // 
            // btn_Finish
            // 
            this.btn_Finish.Location = new System.Drawing.Point(12, 515);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 7;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // lbl_Error
            // 
            this.lbl_Error.AutoSize = true;
            this.lbl_Error.Location = new System.Drawing.Point(417, 515);
            this.lbl_Error.Name = "lbl_Error";
            this.lbl_Error.Size = new System.Drawing.Size(29, 13);
            this.lbl_Error.TabIndex = 9;
            this.lbl_Error.Text = "Error";
            this.lbl_Error.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(282, 26);
            this.label1.TabIndex = 10;
            this.label1.Text = "Select Instrument or\r\n'Default Range' if Alpha Results are not instrument specific";
            // 
            // gb_NewAlphaResult
            // 
            this.gb_NewAlphaResult.Controls.Add(this.lbl_NewAlphaResult);
            this.gb_NewAlphaResult.Controls.Add(this.btn_NewResultSave);
            this.gb_NewAlphaResult.Controls.Add(this.btn_NewResultCancel);
            this.gb_NewAlphaResult.Controls.Add(this.tb_NewResultDescription);
            this.gb_NewAlphaResult.Controls.Add(this.tb_NewResultCode);
            this.gb_NewAlphaResult.Controls.Add(this.label3);
            this.gb_NewAlphaResult.Controls.Add(this.label4);
            this.gb_NewAlphaResult.Location = new System.Drawing.Point(15, 346);
            this.gb_NewAlphaResult.Name = "gb_NewAlphaResult";
            this.gb_NewAlphaResult.Size = new System.Drawing.Size(663, 96);
            this.gb_NewAlphaResult.TabIndex = 11;
            this.gb_NewAlphaResult.TabStop = false;
            this.gb_NewAlphaResult.Text = "Create New Alpha Result";
            this.gb_NewAlphaResult.Visible = false;
            // 
            // lbl_NewAlphaResult
            // 
            this.lbl_NewAlphaResult.AutoSize = true;
            this.lbl_NewAlphaResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NewAlphaResult.ForeColor = System.Drawing.Color.Red;
            this.lbl_NewAlphaResult.Location = new System.Drawing.Point(12, 16);
            this.lbl_NewAlphaResult.Name = "lbl_NewAlphaResult";
            this.lbl_NewAlphaResult.Size = new System.Drawing.Size(152, 13);
            this.lbl_NewAlphaResult.TabIndex = 19;
            this.lbl_NewAlphaResult.Text = "A Description Is Required";
            this.lbl_NewAlphaResult.Visible = false;
            // 
            // btn_NewResultSave
            // 
            this.btn_NewResultSave.Location = new System.Drawing.Point(582, 63);
            this.btn_NewResultSave.Name = "btn_NewResultSave";
            this.btn_NewResultSave.Size = new System.Drawing.Size(75, 23);
            this.btn_NewResultSave.TabIndex = 18;
            this.btn_NewResultSave.Text = "Save";
            this.btn_NewResultSave.UseVisualStyleBackColor = true;
            this.btn_NewResultSave.Click += new System.EventHandler(this.btn_NewResultSave_Click);
            // 
            // btn_NewResultCancel
            // 
            this.btn_NewResultCancel.Location = new System.Drawing.Point(4, 63);
            this.btn_NewResultCancel.Name = "btn_NewResultCancel";
            this.btn_NewResultCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_NewResultCancel.TabIndex = 17;
            this.btn_NewResultCancel.Text = "Cancel";
            this.btn_NewResultCancel.UseVisualStyleBackColor = true;
            this.btn_NewResultCancel.Click += new System.EventHandler(this.btn_NewResultCancel_Click);
            // 
            // tb_NewResultDescription
            // 
            this.tb_NewResultDescription.Location = new System.Drawing.Point(232, 37);
            this.tb_NewResultDescription.MaxLength = 50;
            this.tb_NewResultDescription.Name = "tb_NewResultDescription";
            this.tb_NewResultDescription.Size = new System.Drawing.Size(360, 20);
            this.tb_NewResultDescription.TabIndex = 16;
            // 
            // tb_NewResultCode
            // 
            this.tb_NewResultCode.Location = new System.Drawing.Point(50, 37);
            this.tb_NewResultCode.MaxLength = 10;
            this.tb_NewResultCode.Name = "tb_NewResultCode";
            this.tb_NewResultCode.Size = new System.Drawing.Size(84, 20);
            this.tb_NewResultCode.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Description";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Code";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gcb_AlphaResults
            // 
            this.gcb_AlphaResults.CodeWidth = 0;
            this.gcb_AlphaResults.DisplayMember = "Text";
            this.gcb_AlphaResults.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_AlphaResults.FacilityColumn = null;
            this.gcb_AlphaResults.FacilityId = null;
            this.gcb_AlphaResults.FormattingEnabled = true;
            this.gcb_AlphaResults.ItemHeight = 14;
            this.gcb_AlphaResults.Location = new System.Drawing.Point(541, 24);
            this.gcb_AlphaResults.Name = "gcb_AlphaResults";
            this.gcb_AlphaResults.NameWidth = 0;
            this.gcb_AlphaResults.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_AlphaResults.Opts")));
            this.gcb_AlphaResults.SelectedRow = null;
            this.gcb_AlphaResults.Size = new System.Drawing.Size(196, 20);
            this.gcb_AlphaResults.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(9));
            this.gcb_AlphaResults.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(464, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Add Result";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(463, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Copy From:";
            // 
            // gcb_DeviceCopyFrom
            // 
            this.gcb_DeviceCopyFrom.CodeWidth = 0;
            this.gcb_DeviceCopyFrom.DisplayMember = "Text";
            this.gcb_DeviceCopyFrom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_DeviceCopyFrom.FacilityColumn = null;
            this.gcb_DeviceCopyFrom.FacilityId = null;
            this.gcb_DeviceCopyFrom.FormattingEnabled = true;
            this.gcb_DeviceCopyFrom.ItemHeight = 14;
            this.gcb_DeviceCopyFrom.Location = new System.Drawing.Point(541, 54);
            this.gcb_DeviceCopyFrom.Name = "gcb_DeviceCopyFrom";
            this.gcb_DeviceCopyFrom.NameWidth = 0;
            this.gcb_DeviceCopyFrom.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_DeviceCopyFrom.Opts")));
            this.gcb_DeviceCopyFrom.SelectedRow = null;
            this.gcb_DeviceCopyFrom.Size = new System.Drawing.Size(234, 20);
            this.gcb_DeviceCopyFrom.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(9));
            this.gcb_DeviceCopyFrom.TabIndex = 16;
            // 
            // dAlphaResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 550);
            this.ControlBox = false;
            this.Controls.Add(this.gcb_DeviceCopyFrom);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gcb_AlphaResults);
            this.Controls.Add(this.gb_NewAlphaResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_Error);
            this.Controls.Add(this.btn_Finish);
            this.Controls.Add(this.lbl_Instructions);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.fg_Alpha);
            this.Controls.Add(this.fg_Devices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dAlphaResults";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "title";
            this.Shown += new System.EventHandler(this.dAlphaResults_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dAlphaResults_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dAlphaResults_KeyUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dAlphaResults_PreviewKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Devices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).EndInit();
            this.gb_NewAlphaResult.ResumeLayout(false);
            this.gb_NewAlphaResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private C1.Win.C1FlexGrid.C1FlexGrid fg_Devices;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Alpha;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_Instructions;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.Label lbl_Error;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_NewAlphaResult;
        private System.Windows.Forms.Label lbl_NewAlphaResult;
        private System.Windows.Forms.Button btn_NewResultSave;
        private System.Windows.Forms.Button btn_NewResultCancel;
        private System.Windows.Forms.TextBox tb_NewResultDescription;
        private System.Windows.Forms.TextBox tb_NewResultCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider err;
        private xWidgets.GenericComboBoxEx gcb_AlphaResults;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private xWidgets.GenericComboBoxEx gcb_DeviceCopyFrom;
    }
}
