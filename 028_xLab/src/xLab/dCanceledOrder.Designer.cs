namespace xLab
{
    partial class dCanceledOrder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rtb_Reason = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_CanceledBy = new System.Windows.Forms.TextBox();
            this.tb_CanceledDT = new System.Windows.Forms.TextBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_error = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cancled By:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(243, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Cancled Date Time:";
            // 
            // rtb_Reason
            // 
            this.rtb_Reason.Location = new System.Drawing.Point(15, 74);
            this.rtb_Reason.Name = "rtb_Reason";
            this.rtb_Reason.Size = new System.Drawing.Size(531, 133);
            this.rtb_Reason.TabIndex = 2;
            this.rtb_Reason.Text = "";
            this.rtb_Reason.TextChanged += new System.EventHandler(this.rtb_Reason_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Reason For Calcelation:";
            // 
            // tb_CanceledBy
            // 
            this.tb_CanceledBy.Location = new System.Drawing.Point(82, 6);
            this.tb_CanceledBy.Name = "tb_CanceledBy";
            this.tb_CanceledBy.Size = new System.Drawing.Size(100, 20);
            this.tb_CanceledBy.TabIndex = 4;
            // 
            // tb_CanceledDT
            // 
            this.tb_CanceledDT.Location = new System.Drawing.Point(350, 6);
            this.tb_CanceledDT.Name = "tb_CanceledDT";
            this.tb_CanceledDT.Size = new System.Drawing.Size(196, 20);
            this.tb_CanceledDT.TabIndex = 5;
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(471, 234);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 6;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(15, 234);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_error
            // 
            this.lbl_error.AutoSize = true;
            this.lbl_error.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_error.ForeColor = System.Drawing.Color.Red;
            this.lbl_error.Location = new System.Drawing.Point(193, 239);
            this.lbl_error.Name = "lbl_error";
            this.lbl_error.Size = new System.Drawing.Size(257, 13);
            this.lbl_error.TabIndex = 8;
            this.lbl_error.Text = "You must specify a reason for Cancelaation!";
            this.lbl_error.Visible = false;
            // 
            // dCanceledOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 270);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_error);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.tb_CanceledDT);
            this.Controls.Add(this.tb_CanceledBy);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rtb_Reason);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "dCanceledOrder";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dCanceledOrder";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox rtb_Reason;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_CanceledBy;
        private System.Windows.Forms.TextBox tb_CanceledDT;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_error;
    }
}
