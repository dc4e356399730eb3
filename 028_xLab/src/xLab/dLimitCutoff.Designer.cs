namespace xLab {
	partial class dLimitCutoff {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.fg_LimitCutoff = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.fg_Devices = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.lbl_Instructions = new System.Windows.Forms.Label();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.lbl_Error = new System.Windows.Forms.Label();
			this.btn_Finish = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.fg_LimitCutoff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fg_Devices)).BeginInit();
			this.SuspendLayout();
			// 
			// fg_LimitCutoff
			// 
			this.fg_LimitCutoff.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
			this.fg_LimitCutoff.Location = new System.Drawing.Point(401, 114);
			this.fg_LimitCutoff.Name = "fg_LimitCutoff";
			this.fg_LimitCutoff.Rows.DefaultSize = 19;
			this.fg_LimitCutoff.Size = new System.Drawing.Size(284, 347);
			this.fg_LimitCutoff.TabIndex = 1;
			this.fg_LimitCutoff.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_LimitCutoff_MouseEnterCell);
			this.fg_LimitCutoff.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_LimitCutoff_AfterEdit);
			this.fg_LimitCutoff.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_LimitCutoff_ValidateEdit);
			this.fg_LimitCutoff.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.fg_LimitCutoff_KeyDownEdit);
			this.fg_LimitCutoff.KeyUpEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.fg_LimitCutoff_KeyUpEdit);
			this.fg_LimitCutoff.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_LimitCutoff_CellChanged);
			this.fg_LimitCutoff.RowValidating += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_LimitCutoff_RowValidating);
			this.fg_LimitCutoff.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fg_LimitCutoff_KeyUp);
			// 
			// lbl_Title
			// 
			this.lbl_Title.AutoSize = true;
			this.lbl_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Title.Location = new System.Drawing.Point(12, 9);
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.Size = new System.Drawing.Size(187, 15);
			this.lbl_Title.TabIndex = 2;
			this.lbl_Title.Text = "Cutoff and Upper Limits for: ";
			this.lbl_Title.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(33, 74);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(283, 26);
			this.label1.TabIndex = 3;
			this.label1.Text = "Select Instrument or\r\n'Default Ranges' if Cutoff and limit is not instrument specific";
			// 
			// fg_Devices
			// 
			this.fg_Devices.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
			this.fg_Devices.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.fg_Devices.Location = new System.Drawing.Point(36, 114);
			this.fg_Devices.Name = "fg_Devices";
			this.fg_Devices.Rows.DefaultSize = 19;
			this.fg_Devices.Size = new System.Drawing.Size(342, 355);
			this.fg_Devices.TabIndex = 4;
			// 
			// lbl_Instructions
			// 
			this.lbl_Instructions.AutoSize = true;
			this.lbl_Instructions.Location = new System.Drawing.Point(398, 65);
			this.lbl_Instructions.Name = "lbl_Instructions";
			this.lbl_Instructions.Size = new System.Drawing.Size(35, 13);
			this.lbl_Instructions.TabIndex = 7;
			this.lbl_Instructions.Text = "label2";
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(197, 501);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 8;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// lbl_Error
			// 
			this.lbl_Error.AutoSize = true;
			this.lbl_Error.Location = new System.Drawing.Point(398, 37);
			this.lbl_Error.Name = "lbl_Error";
			this.lbl_Error.Size = new System.Drawing.Size(29, 13);
			this.lbl_Error.TabIndex = 9;
			this.lbl_Error.Text = "Error";
			this.lbl_Error.Visible = false;
			// 
			// btn_Finish
			// 
			this.btn_Finish.Location = new System.Drawing.Point(33, 501);
			this.btn_Finish.Name = "btn_Finish";
			this.btn_Finish.Size = new System.Drawing.Size(75, 23);
			this.btn_Finish.TabIndex = 10;
			this.btn_Finish.Text = "Finish";
			this.btn_Finish.UseVisualStyleBackColor = true;
			this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
			// 
			// dLimitCutoff
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(713, 546);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Finish);
			this.Controls.Add(this.lbl_Error);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.lbl_Instructions);
			this.Controls.Add(this.fg_Devices);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbl_Title);
			this.Controls.Add(this.fg_LimitCutoff);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dLimitCutoff";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DialogName";
			this.Shown += new System.EventHandler(this.dLimitCutoff_Shown);
			((System.ComponentModel.ISupportInitialize)(this.fg_LimitCutoff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fg_Devices)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private C1.Win.C1FlexGrid.C1FlexGrid fg_LimitCutoff;
		private System.Windows.Forms.Label lbl_Title;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_Devices;
		private System.Windows.Forms.Label lbl_Instructions;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Label lbl_Error;
		private System.Windows.Forms.Button btn_Finish;
	}
}
