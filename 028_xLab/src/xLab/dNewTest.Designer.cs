namespace xLab
{
    partial class dNewTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gb_test;
        private System.Windows.Forms.Label lbl_FeedBack;
        private System.Windows.Forms.MaskedTextBox mtb_Volume;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tb_Note;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lbl_TestError;
        private xWidgets.MultiColumnComboBox mcb_TestType;
        private System.Windows.Forms.Button btn__SaveTest;
        private System.Windows.Forms.CheckBox ck_confidential;
        private xWidgets.MultiColumnComboBox mcb_containers;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_TestName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_TestCode;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;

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
            this.gb_test = new System.Windows.Forms.GroupBox();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.mtb_Volume = new System.Windows.Forms.MaskedTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_Note = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.lbl_TestError = new System.Windows.Forms.Label();
            this.mcb_TestType = new xWidgets.MultiColumnComboBox();
            this.btn__SaveTest = new System.Windows.Forms.Button();
            this.ck_confidential = new System.Windows.Forms.CheckBox();
            this.mcb_containers = new xWidgets.MultiColumnComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_TestName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_TestCode = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_test.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            this.gb_test.Controls.Add(this.lbl_FeedBack);
            this.gb_test.Controls.Add(this.mtb_Volume);
            this.gb_test.Controls.Add(this.label16);
            this.gb_test.Controls.Add(this.tb_Note);
            this.gb_test.Controls.Add(this.label14);
            this.gb_test.Controls.Add(this.lbl_TestError);
            this.gb_test.Controls.Add(this.mcb_TestType);
            this.gb_test.Controls.Add(this.btn__SaveTest);
            this.gb_test.Controls.Add(this.ck_confidential);
            this.gb_test.Controls.Add(this.mcb_containers);
            this.gb_test.Controls.Add(this.label5);
            this.gb_test.Controls.Add(this.label4);
            this.gb_test.Controls.Add(this.label3);
            this.gb_test.Controls.Add(this.tb_TestName);
            this.gb_test.Controls.Add(this.label2);
            this.gb_test.Controls.Add(this.label1);
            this.gb_test.Controls.Add(this.tb_TestCode);
            this.gb_test.Location = new System.Drawing.Point(12, 50);
            this.gb_test.Name = "gb_test";
            this.gb_test.Size = new System.Drawing.Size(956, 101);
            this.gb_test.TabIndex = 18;
            this.gb_test.TabStop = false;
            this.gb_test.Text = "Test Definition";
            
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(358, 13);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(41, 13);
            this.lbl_FeedBack.TabIndex = 18;
            this.lbl_FeedBack.Text = "label20";
            this.lbl_FeedBack.Visible = false;
            
            this.mtb_Volume.Location = new System.Drawing.Point(822, 30);
            this.mtb_Volume.Mask = "00000";
            this.mtb_Volume.Name = "mtb_Volume";
            this.mtb_Volume.Size = new System.Drawing.Size(49, 20);
            this.mtb_Volume.TabIndex = 17;
            this.mtb_Volume.Tag = "ts_volume";
            this.mtb_Volume.ValidatingType = typeof(int);
            
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(888, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 16;
            this.label16.Text = "(in ml)";
            
            this.tb_Note.Location = new System.Drawing.Point(433, 55);
            this.tb_Note.Name = "tb_Note";
            this.tb_Note.Size = new System.Drawing.Size(401, 20);
            this.tb_Note.TabIndex = 15;
            this.tb_Note.Tag = "ts_note";
            
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(383, 59);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 14;
            this.label14.Text = "OE Note";
            
            this.lbl_TestError.AutoSize = true;
            this.lbl_TestError.Location = new System.Drawing.Point(88, 13);
            this.lbl_TestError.Name = "lbl_TestError";
            this.lbl_TestError.Size = new System.Drawing.Size(41, 13);
            this.lbl_TestError.TabIndex = 13;
            this.lbl_TestError.Text = "label20";
            this.lbl_TestError.Visible = false;
            
            this.mcb_TestType.AutoComplete = false;
            this.mcb_TestType.AutoDropdown = false;
            this.mcb_TestType.BackColorEven = System.Drawing.Color.White;
            this.mcb_TestType.BackColorOdd = System.Drawing.Color.White;
            this.mcb_TestType.ColumnNames = "";
            this.mcb_TestType.ColumnWidthDefault = 75;
            this.mcb_TestType.ColumnWidths = "";
            this.mcb_TestType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_TestType.FormattingEnabled = true;
            this.mcb_TestType.LinkedColumnIndex = 0;
            this.mcb_TestType.LinkedTextBox = null;
            this.mcb_TestType.Location = new System.Drawing.Point(596, 29);
            this.mcb_TestType.Name = "mcb_TestType";
            this.mcb_TestType.Size = new System.Drawing.Size(143, 21);
            this.mcb_TestType.TabIndex = 2;
            
            this.btn__SaveTest.Location = new System.Drawing.Point(862, 72);
            this.btn__SaveTest.Name = "btn__SaveTest";
            this.btn__SaveTest.Size = new System.Drawing.Size(75, 23);
            this.btn__SaveTest.TabIndex = 6;
            this.btn__SaveTest.Text = "Save";
            this.btn__SaveTest.UseVisualStyleBackColor = true;
            this.btn__SaveTest.Visible = false;
            this.btn__SaveTest.Click += new System.EventHandler(this.Save_Click);
            
            this.ck_confidential.AutoSize = true;
            this.ck_confidential.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ck_confidential.Location = new System.Drawing.Point(48, 82);
            this.ck_confidential.Name = "ck_confidential";
            this.ck_confidential.Size = new System.Drawing.Size(81, 17);
            this.ck_confidential.TabIndex = 5;
            this.ck_confidential.TabStop = false;
            this.ck_confidential.Text = "Confidential";
            this.ck_confidential.UseVisualStyleBackColor = true;
            
            this.mcb_containers.AutoComplete = false;
            this.mcb_containers.AutoDropdown = false;
            this.mcb_containers.BackColorEven = System.Drawing.Color.White;
            this.mcb_containers.BackColorOdd = System.Drawing.Color.White;
            this.mcb_containers.ColumnNames = "";
            this.mcb_containers.ColumnWidthDefault = 75;
            this.mcb_containers.ColumnWidths = "";
            this.mcb_containers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_containers.FormattingEnabled = true;
            this.mcb_containers.LinkedColumnIndex = 0;
            this.mcb_containers.LinkedTextBox = null;
            this.mcb_containers.Location = new System.Drawing.Point(115, 56);
            this.mcb_containers.Name = "mcb_containers";
            this.mcb_containers.Size = new System.Drawing.Size(251, 21);
            this.mcb_containers.TabIndex = 4;
            this.mcb_containers.Tag = "ts_primarycontainer";
            
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Primary Container";
            
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(750, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Test Volume";
            
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(539, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Test Type";
            
            this.tb_TestName.Location = new System.Drawing.Point(230, 29);
            this.tb_TestName.Name = "tb_TestName";
            this.tb_TestName.Size = new System.Drawing.Size(294, 20);
            this.tb_TestName.TabIndex = 1;
            this.tb_TestName.Tag = "ts_name";
            
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(162, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Test Name:";
            
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Test Code";
            
            this.tb_TestCode.Location = new System.Drawing.Point(82, 29);
            this.tb_TestCode.Name = "tb_TestCode";
            this.tb_TestCode.Size = new System.Drawing.Size(74, 20);
            this.tb_TestCode.TabIndex = 0;
            this.tb_TestCode.Tag = "ts_code";
            
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.cancelToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            // No left padding: Mono's strip takes it off its room twice, which left Cancel out.
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(110, 24);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.clearToolStripMenuItem.Text = "Save";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.Save_Click);
            
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.Cancel_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(979, 198);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gb_test);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "dNewTest";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Test from Results";
            this.Load += new System.EventHandler(this.dNewTest_Load);
            this.gb_test.ResumeLayout(false);
            this.gb_test.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
