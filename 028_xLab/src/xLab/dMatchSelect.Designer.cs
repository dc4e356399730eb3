namespace xLab
{
    partial class dMatchSelect
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton rb_CreateNew;
        private System.Windows.Forms.RadioButton rb_AddExistingPatient;
        private System.Windows.Forms.RadioButton rb_AddExistingSample;
        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_CupInfo;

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
            this.rb_CreateNew = new System.Windows.Forms.RadioButton();
            this.rb_AddExistingPatient = new System.Windows.Forms.RadioButton();
            this.rb_AddExistingSample = new System.Windows.Forms.RadioButton();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_CupInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.rb_CreateNew.AutoSize = true;
            this.rb_CreateNew.Location = new System.Drawing.Point(74, 67);
            this.rb_CreateNew.Name = "rb_CreateNew";
            this.rb_CreateNew.Size = new System.Drawing.Size(190, 17);
            this.rb_CreateNew.TabIndex = 0;
            this.rb_CreateNew.Text = "Create a New Patient/Visit/Sample";
            this.rb_CreateNew.UseVisualStyleBackColor = true;
            
            this.rb_AddExistingPatient.AutoSize = true;
            this.rb_AddExistingPatient.Location = new System.Drawing.Point(74, 94);
            this.rb_AddExistingPatient.Name = "rb_AddExistingPatient";
            this.rb_AddExistingPatient.Size = new System.Drawing.Size(169, 17);
            this.rb_AddExistingPatient.TabIndex = 1;
            this.rb_AddExistingPatient.TabStop = true;
            this.rb_AddExistingPatient.Text = "Add Sample to Existing Patient";
            this.rb_AddExistingPatient.UseVisualStyleBackColor = true;
            
            this.rb_AddExistingSample.AutoSize = true;
            this.rb_AddExistingSample.Location = new System.Drawing.Point(74, 121);
            this.rb_AddExistingSample.Name = "rb_AddExistingSample";
            this.rb_AddExistingSample.Size = new System.Drawing.Size(131, 17);
            this.rb_AddExistingSample.TabIndex = 2;
            this.rb_AddExistingSample.TabStop = true;
            this.rb_AddExistingSample.Text = "Match an Existing Cup";
            this.rb_AddExistingSample.UseVisualStyleBackColor = true;
            this.rb_AddExistingSample.Visible = false;
            
            this.BTN_OK.Location = new System.Drawing.Point(421, 223);
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.Size = new System.Drawing.Size(58, 27);
            this.BTN_OK.TabIndex = 3;
            this.BTN_OK.Text = "OK";
            this.BTN_OK.UseVisualStyleBackColor = true;
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            
            this.btn_Cancel.Location = new System.Drawing.Point(12, 225);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            
            this.lbl_CupInfo.AutoSize = true;
            this.lbl_CupInfo.Location = new System.Drawing.Point(40, 30);
            this.lbl_CupInfo.Name = "lbl_CupInfo";
            this.lbl_CupInfo.Size = new System.Drawing.Size(35, 13);
            this.lbl_CupInfo.TabIndex = 5;
            this.lbl_CupInfo.Text = "label1";
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 262);
            this.Controls.Add(this.lbl_CupInfo);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.rb_AddExistingSample);
            this.Controls.Add(this.rb_AddExistingPatient);
            this.Controls.Add(this.rb_CreateNew);
            this.Name = "dMatchSelect";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Match Type";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
