namespace xLab
{
    partial class dCommentLookup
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
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.cb_Concat = new System.Windows.Forms.CheckBox();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.lbl_Header = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.fg_Comment = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.rtb_FreeText = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comment)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(427, 263);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(75, 23);
            this.btn_Accept.TabIndex = 1;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(13, 263);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // cb_Concat
            // 
            this.cb_Concat.AutoSize = true;
            this.cb_Concat.Location = new System.Drawing.Point(172, 269);
            this.cb_Concat.Name = "cb_Concat";
            this.cb_Concat.Size = new System.Drawing.Size(139, 17);
            this.cb_Concat.TabIndex = 3;
            this.cb_Concat.Text = "Concatenate Comments";
            this.cb_Concat.UseVisualStyleBackColor = true;
            // 
            // lbl_Header
            // 
            this.lbl_Header.AutoSize = true;
            this.lbl_Header.Location = new System.Drawing.Point(10, 13);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(35, 13);
            this.lbl_Header.TabIndex = 4;
            this.lbl_Header.Text = "label1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rtb_FreeText);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lbl_Header);
            this.panel1.Controls.Add(this.cb_Concat);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_Accept);
            this.panel1.Controls.Add(this.fg_Comment);
            this.panel1.Location = new System.Drawing.Point(9, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 297);
            this.panel1.TabIndex = 5;
            // 
            // fg_Comment
            // 
            this.fg_Comment.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Comment.Location = new System.Drawing.Point(7, 36);
            this.fg_Comment.Name = "fg_Comment";
            this.fg_Comment.Rows.DefaultSize = 19;
            this.fg_Comment.Size = new System.Drawing.Size(497, 162);
            this.fg_Comment.TabIndex = 0;
            this.fg_Comment.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Comment_CellChecked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 220);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Free Text:";
            // 
            // rtb_FreeText
            // 
            this.rtb_FreeText.Location = new System.Drawing.Point(71, 204);
            this.rtb_FreeText.Name = "rtb_FreeText";
            this.rtb_FreeText.Size = new System.Drawing.Size(431, 45);
            this.rtb_FreeText.TabIndex = 6;
            this.rtb_FreeText.Text = "";
            // 
            // dCommentLookup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 306);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dCommentLookup";
            this.ShowIcon = false;
            this.Text = "dCommentLookup";
            this.Load += new System.EventHandler(this.dCommentLookup_Load);
            this.Shown += new System.EventHandler(this.dCommentLookup_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comment)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1FlexGrid.C1FlexGrid fg_Comment;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.CheckBox cb_Concat;
        private System.Windows.Forms.ToolTip TT;
        private System.Windows.Forms.Label lbl_Header;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox rtb_FreeText;
        private System.Windows.Forms.Label label1;
    }
}
