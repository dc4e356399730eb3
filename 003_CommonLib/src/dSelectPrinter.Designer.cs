namespace CommonLib
{
    partial class dSelectPrinter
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
            this.label1 = new System.Windows.Forms.Label();
            this.cb_printers = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_AddToList = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_MakeDefault = new System.Windows.Forms.CheckBox();
            this.fg_list = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.gb_AddSelected = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_Alias = new System.Windows.Forms.TextBox();
            this.cb_Model = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_list)).BeginInit();
            this.gb_AddSelected.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(24, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "xLab Label Printers";
            // 
            // cb_printers
            // 
            this.cb_printers.FormattingEnabled = true;
            this.cb_printers.Location = new System.Drawing.Point(27, 376);
            this.cb_printers.Name = "cb_printers";
            this.cb_printers.Size = new System.Drawing.Size(281, 21);
            this.cb_printers.TabIndex = 2;
            this.cb_printers.SelectedIndexChanged += new System.EventHandler(this.cb_printers_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 350);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(344, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Select Label Printer attached to this Computer";
            // 
            // cb_AddToList
            // 
            this.cb_AddToList.AutoSize = true;
            this.cb_AddToList.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_AddToList.Location = new System.Drawing.Point(31, 26);
            this.cb_AddToList.Name = "cb_AddToList";
            this.cb_AddToList.Size = new System.Drawing.Size(224, 20);
            this.cb_AddToList.TabIndex = 4;
            this.cb_AddToList.Text = "Add Selected Printer to xLab?";
            this.cb_AddToList.UseVisualStyleBackColor = true;
            this.cb_AddToList.CheckedChanged += new System.EventHandler(this.cb_AddToList_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(28, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Please select the Model #";
            // 
            // cb_MakeDefault
            // 
            this.cb_MakeDefault.AutoSize = true;
            this.cb_MakeDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_MakeDefault.Location = new System.Drawing.Point(358, 417);
            this.cb_MakeDefault.Name = "cb_MakeDefault";
            this.cb_MakeDefault.Size = new System.Drawing.Size(464, 19);
            this.cb_MakeDefault.TabIndex = 7;
            this.cb_MakeDefault.Text = "Make the selected Label Printer the default for this xLab Workstation";
            this.cb_MakeDefault.UseVisualStyleBackColor = true;
            // 
            // fg_list
            // 
            this.fg_list.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_list.AllowEditing = false;
            this.fg_list.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_list.Location = new System.Drawing.Point(27, 136);
            this.fg_list.Name = "fg_list";
            this.fg_list.Rows.DefaultSize = 19;
            this.fg_list.Size = new System.Drawing.Size(510, 197);
            this.fg_list.TabIndex = 0;
            this.fg_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_list_MouseUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(24, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(513, 48);
            this.label4.TabIndex = 8;
            this.label4.Text = "This xLab Workstation does not have a default Label Printer assigned.\r\nPlease select one of the xLab Label Printers fom the list below OR\r\nyou may select a Label Printer attached to this Computer.";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(718, 473);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 9;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(27, 473);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 10;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // gb_AddSelected
            // 
            this.gb_AddSelected.Controls.Add(this.label5);
            this.gb_AddSelected.Controls.Add(this.tb_Alias);
            this.gb_AddSelected.Controls.Add(this.cb_Model);
            this.gb_AddSelected.Controls.Add(this.label3);
            this.gb_AddSelected.Controls.Add(this.cb_AddToList);
            this.gb_AddSelected.Location = new System.Drawing.Point(572, 136);
            this.gb_AddSelected.Name = "gb_AddSelected";
            this.gb_AddSelected.Size = new System.Drawing.Size(271, 197);
            this.gb_AddSelected.TabIndex = 11;
            this.gb_AddSelected.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(28, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(159, 32);
            this.label5.TabIndex = 9;
            this.label5.Text = "Please provide an Alias\r\nfor this Label Printer";
            // 
            // tb_Alias
            // 
            this.tb_Alias.Location = new System.Drawing.Point(31, 149);
            this.tb_Alias.MaxLength = 12;
            this.tb_Alias.Name = "tb_Alias";
            this.tb_Alias.Size = new System.Drawing.Size(100, 20);
            this.tb_Alias.TabIndex = 8;
            // 
            // cb_Model
            // 
            this.cb_Model.FormattingEnabled = true;
            this.cb_Model.Location = new System.Drawing.Point(31, 80);
            this.cb_Model.Name = "cb_Model";
            this.cb_Model.Size = new System.Drawing.Size(219, 21);
            this.cb_Model.TabIndex = 7;
            // 
            // dSelectPrinter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 522);
            this.ControlBox = false;
            this.Controls.Add(this.gb_AddSelected);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cb_MakeDefault);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cb_printers);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fg_list);
            this.Name = "dSelectPrinter";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Label Printer";
            this.Shown += new System.EventHandler(this.dSelectPrinter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_list)).EndInit();
            this.gb_AddSelected.ResumeLayout(false);
            this.gb_AddSelected.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private C1.Win.C1FlexGrid.C1FlexGrid fg_list;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_printers;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cb_AddToList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cb_MakeDefault;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.GroupBox gb_AddSelected;
        private System.Windows.Forms.ComboBox cb_Model;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_Alias;
    }
}
