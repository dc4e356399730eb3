namespace xLab
{
    partial class dCondComment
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
            this.tb_reason = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.lbl_Header = new System.Windows.Forms.Label();
            this.lbl_error = new System.Windows.Forms.Label();
            this.btn_History = new System.Windows.Forms.Button();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.fg_History = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cb_Reason = new System.Windows.Forms.ComboBox();
            this.rtb_Comment = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_ControlPosition = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_History)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_reason
            // 
            this.tb_reason.Location = new System.Drawing.Point(439, 233);
            this.tb_reason.Name = "tb_reason";
            this.tb_reason.Size = new System.Drawing.Size(18, 20);
            this.tb_reason.TabIndex = 0;
            this.tb_reason.Visible = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(358, 357);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(17, 355);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(58, 25);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "Accept";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // lbl_Header
            // 
            this.lbl_Header.AutoSize = true;
            this.lbl_Header.Location = new System.Drawing.Point(20, 9);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(42, 13);
            this.lbl_Header.TabIndex = 3;
            this.lbl_Header.Text = "Header";
            // 
            // lbl_error
            // 
            this.lbl_error.AutoSize = true;
            this.lbl_error.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_error.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_error.ForeColor = System.Drawing.Color.Red;
            this.lbl_error.Location = new System.Drawing.Point(14, 339);
            this.lbl_error.Name = "lbl_error";
            this.lbl_error.Size = new System.Drawing.Size(219, 13);
            this.lbl_error.TabIndex = 4;
            this.lbl_error.Text = "You Must Enter a Comment to Accept";
            this.lbl_error.Visible = false;
            // 
            // btn_History
            // 
            this.btn_History.Location = new System.Drawing.Point(186, 357);
            this.btn_History.Name = "btn_History";
            this.btn_History.Size = new System.Drawing.Size(75, 23);
            this.btn_History.TabIndex = 5;
            this.btn_History.Text = "History";
            this.btn_History.UseVisualStyleBackColor = true;
            this.btn_History.Click += new System.EventHandler(this.btn_History_Click);
            // 
            // fg_History
            // 
            this.fg_History.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_History.Location = new System.Drawing.Point(17, 186);
            this.fg_History.Name = "fg_History";
            this.fg_History.Rows.DefaultSize = 19;
            this.fg_History.Size = new System.Drawing.Size(416, 150);
            this.fg_History.TabIndex = 6;
            this.fg_History.Visible = false;
            // 
            // cb_Reason
            // 
            this.cb_Reason.FormattingEnabled = true;
            this.cb_Reason.Location = new System.Drawing.Point(437, 259);
            this.cb_Reason.Name = "cb_Reason";
            this.cb_Reason.Size = new System.Drawing.Size(26, 21);
            this.cb_Reason.TabIndex = 7;
            this.cb_Reason.Visible = false;
            // 
            // rtb_Comment
            // 
            this.rtb_Comment.Location = new System.Drawing.Point(17, 52);
            this.rtb_Comment.Name = "rtb_Comment";
            this.rtb_Comment.Size = new System.Drawing.Size(444, 112);
            this.rtb_Comment.TabIndex = 8;
            this.rtb_Comment.Text = "";
            this.rtb_Comment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtb_Comment_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "(F3 to select Canned Comments)";
            // 
            // lbl_ControlPosition
            // 
            this.lbl_ControlPosition.AutoSize = true;
            this.lbl_ControlPosition.Location = new System.Drawing.Point(20, 170);
            this.lbl_ControlPosition.Name = "lbl_ControlPosition";
            this.lbl_ControlPosition.Size = new System.Drawing.Size(35, 13);
            this.lbl_ControlPosition.TabIndex = 10;
            this.lbl_ControlPosition.Text = "label2";
            this.lbl_ControlPosition.Visible = false;
            // 
            // dCondComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(480, 392);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_ControlPosition);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rtb_Comment);
            this.Controls.Add(this.cb_Reason);
            this.Controls.Add(this.fg_History);
            this.Controls.Add(this.btn_History);
            this.Controls.Add(this.lbl_error);
            this.Controls.Add(this.lbl_Header);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.tb_reason);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dCondComment";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "dCondComment";
            this.Shown += new System.EventHandler(this.dCondComment_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_History)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_reason;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label lbl_Header;
        private System.Windows.Forms.Label lbl_error;
        private System.Windows.Forms.Button btn_History;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_History;
        private System.Windows.Forms.ToolTip TT;
        private System.Windows.Forms.ComboBox cb_Reason;
        private System.Windows.Forms.RichTextBox rtb_Comment;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_ControlPosition;
    }
}
