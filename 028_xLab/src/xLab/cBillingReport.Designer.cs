using System.ComponentModel;
using System.Windows.Forms;
using Reporting;

namespace xLab
{
    partial class cBillingReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private MenuStrip menuStrip1;
        private ToolStripMenuItem OutputToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private Label label3;
        private DateTimePicker dtp_End;
        private DateTimePicker dtp_start;
        private RadioButton rb_All;
        private RadioButton rb_Resend;
        private RadioButton rb_New;
        private ComboBox cb_BillType;
        private Label label5;
        private ComboBox cb_Loc;
        private Label label4;
        private ComboBox cb_Doc;
        private Button btn_Start;
        private ComboBox cb_Output;
        private CheckBox ckb_NoBillType;
        private GroupBox groupBox2;
        private Label label6;
        private Label lbl_Feedback;
        private CheckBox ckb_ShowVisit;
        private Label label7;
        private Button btn_ChangeOutput;
        private Label label16;
        private TextBox tb_currentPrinter;
        private RadioButton rb_Collected;
        private RadioButton rb_Received;
        private ToolStripMenuItem eMailF5ToolStripMenuItem;
        private C1.Win.C1Command.C1DockingManager c1DockingManager1;
        private GhostViewer.gViewer gViewer1;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem toExcelToolStripMenuItem;
        private ToolStripMenuItem toWordToolStripMenuItem;
        private ToolStripMenuItem toCsvToolStripMenuItem;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.OutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eMailF5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_Received = new System.Windows.Forms.RadioButton();
            this.rb_Collected = new System.Windows.Forms.RadioButton();
            this.ckb_ShowVisit = new System.Windows.Forms.CheckBox();
            this.lbl_Feedback = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb_New = new System.Windows.Forms.RadioButton();
            this.rb_Resend = new System.Windows.Forms.RadioButton();
            this.rb_All = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_Output = new System.Windows.Forms.ComboBox();
            this.ckb_NoBillType = new System.Windows.Forms.CheckBox();
            this.btn_Start = new System.Windows.Forms.Button();
            this.cb_BillType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cb_Loc = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cb_Doc = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtp_End = new System.Windows.Forms.DateTimePicker();
            this.dtp_start = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_ChangeOutput = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_currentPrinter = new System.Windows.Forms.TextBox();
            this.c1DockingManager1 = new C1.Win.C1Command.C1DockingManager(this.components);
            this.gViewer1 = new GhostViewer.gViewer();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OutputToolStripMenuItem,
            this.eMailF5ToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(402, 24);
            this.menuStrip1.TabIndex = 50;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // OutputToolStripMenuItem
            // 
            this.OutputToolStripMenuItem.Name = "OutputToolStripMenuItem";
            this.OutputToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.OutputToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.OutputToolStripMenuItem.Text = "Output (F2)";
            this.OutputToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OutputToolStripMenuItem.Click += new System.EventHandler(this.OutputToolStripMenuItem_Click);
            // 
            // eMailF5ToolStripMenuItem
            // 
            this.eMailF5ToolStripMenuItem.Name = "eMailF5ToolStripMenuItem";
            this.eMailF5ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.eMailF5ToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.eMailF5ToolStripMenuItem.Text = "eMail (F5)";
            this.eMailF5ToolStripMenuItem.Click += new System.EventHandler(this.eMailF5ToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_Received);
            this.groupBox1.Controls.Add(this.rb_Collected);
            this.groupBox1.Controls.Add(this.ckb_ShowVisit);
            this.groupBox1.Controls.Add(this.lbl_Feedback);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cb_Output);
            this.groupBox1.Controls.Add(this.ckb_NoBillType);
            this.groupBox1.Controls.Add(this.btn_Start);
            this.groupBox1.Controls.Add(this.cb_BillType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cb_Loc);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cb_Doc);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dtp_End);
            this.groupBox1.Controls.Add(this.dtp_start);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(23, 69);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 543);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Conditions";
            // 
            // rb_Received
            // 
            this.rb_Received.AutoSize = true;
            this.rb_Received.Location = new System.Drawing.Point(22, 78);
            this.rb_Received.Name = "rb_Received";
            this.rb_Received.Size = new System.Drawing.Size(123, 17);
            this.rb_Received.TabIndex = 21;
            this.rb_Received.Text = "Received Date Time";
            this.rb_Received.UseVisualStyleBackColor = true;
            // 
            // rb_Collected
            // 
            this.rb_Collected.AutoSize = true;
            this.rb_Collected.Checked = true;
            this.rb_Collected.Location = new System.Drawing.Point(23, 55);
            this.rb_Collected.Name = "rb_Collected";
            this.rb_Collected.Size = new System.Drawing.Size(115, 17);
            this.rb_Collected.TabIndex = 20;
            this.rb_Collected.TabStop = true;
            this.rb_Collected.Text = "Collecte Date Time";
            this.rb_Collected.UseVisualStyleBackColor = true;
            // 
            // ckb_ShowVisit
            // 
            this.ckb_ShowVisit.AutoSize = true;
            this.ckb_ShowVisit.Location = new System.Drawing.Point(22, 292);
            this.ckb_ShowVisit.Name = "ckb_ShowVisit";
            this.ckb_ShowVisit.Size = new System.Drawing.Size(144, 17);
            this.ckb_ShowVisit.TabIndex = 19;
            this.ckb_ShowVisit.Text = "Hide Visit Layer on report";
            this.ckb_ShowVisit.UseVisualStyleBackColor = true;
            // 
            // lbl_Feedback
            // 
            this.lbl_Feedback.AutoSize = true;
            this.lbl_Feedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Feedback.ForeColor = System.Drawing.Color.Red;
            this.lbl_Feedback.Location = new System.Drawing.Point(6, 16);
            this.lbl_Feedback.Name = "lbl_Feedback";
            this.lbl_Feedback.Size = new System.Drawing.Size(51, 16);
            this.lbl_Feedback.TabIndex = 18;
            this.lbl_Feedback.Text = "label7";
            this.lbl_Feedback.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rb_New);
            this.groupBox2.Controls.Add(this.rb_Resend);
            this.groupBox2.Controls.Add(this.rb_All);
            this.groupBox2.Location = new System.Drawing.Point(22, 335);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(258, 98);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Billing Status";
            // 
            // rb_New
            // 
            this.rb_New.AutoSize = true;
            this.rb_New.Location = new System.Drawing.Point(6, 22);
            this.rb_New.Name = "rb_New";
            this.rb_New.Size = new System.Drawing.Size(122, 17);
            this.rb_New.TabIndex = 10;
            this.rb_New.TabStop = true;
            this.rb_New.Text = "New Only (not billed)";
            this.rb_New.UseVisualStyleBackColor = true;
            // 
            // rb_Resend
            // 
            this.rb_Resend.AutoSize = true;
            this.rb_Resend.Location = new System.Drawing.Point(6, 45);
            this.rb_Resend.Name = "rb_Resend";
            this.rb_Resend.Size = new System.Drawing.Size(75, 17);
            this.rb_Resend.TabIndex = 11;
            this.rb_Resend.TabStop = true;
            this.rb_Resend.Text = "Rebill Only";
            this.rb_Resend.UseVisualStyleBackColor = true;
            // 
            // rb_All
            // 
            this.rb_All.AutoSize = true;
            this.rb_All.Location = new System.Drawing.Point(6, 68);
            this.rb_All.Name = "rb_All";
            this.rb_All.Size = new System.Drawing.Size(36, 17);
            this.rb_All.TabIndex = 12;
            this.rb_All.TabStop = true;
            this.rb_All.Text = "All";
            this.rb_All.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 481);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Output To:";
            this.label6.Visible = false;
            // 
            // cb_Output
            // 
            this.cb_Output.FormattingEnabled = true;
            this.cb_Output.Location = new System.Drawing.Point(112, 478);
            this.cb_Output.Name = "cb_Output";
            this.cb_Output.Size = new System.Drawing.Size(171, 21);
            this.cb_Output.TabIndex = 15;
            this.cb_Output.Visible = false;
            // 
            // ckb_NoBillType
            // 
            this.ckb_NoBillType.AutoSize = true;
            this.ckb_NoBillType.Location = new System.Drawing.Point(22, 269);
            this.ckb_NoBillType.Name = "ckb_NoBillType";
            this.ckb_NoBillType.Size = new System.Drawing.Size(196, 17);
            this.ckb_NoBillType.TabIndex = 14;
            this.ckb_NoBillType.Text = "Include patients with no billing type?";
            this.ckb_NoBillType.UseVisualStyleBackColor = true;
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(208, 505);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 13;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // cb_BillType
            // 
            this.cb_BillType.FormattingEnabled = true;
            this.cb_BillType.Location = new System.Drawing.Point(112, 233);
            this.cb_BillType.Name = "cb_BillType";
            this.cb_BillType.Size = new System.Drawing.Size(121, 21);
            this.cb_BillType.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(45, 236);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Billing Type";
            // 
            // cb_Loc
            // 
            this.cb_Loc.FormattingEnabled = true;
            this.cb_Loc.Location = new System.Drawing.Point(112, 206);
            this.cb_Loc.Name = "cb_Loc";
            this.cb_Loc.Size = new System.Drawing.Size(171, 21);
            this.cb_Loc.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 209);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Ordering Location:";
            // 
            // cb_Doc
            // 
            this.cb_Doc.FormattingEnabled = true;
            this.cb_Doc.Location = new System.Drawing.Point(112, 179);
            this.cb_Doc.Name = "cb_Doc";
            this.cb_Doc.Size = new System.Drawing.Size(171, 21);
            this.cb_Doc.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Ordering Physician:";
            // 
            // dtp_End
            // 
            this.dtp_End.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_End.Location = new System.Drawing.Point(81, 141);
            this.dtp_End.Name = "dtp_End";
            this.dtp_End.Size = new System.Drawing.Size(102, 20);
            this.dtp_End.TabIndex = 3;
            // 
            // dtp_start
            // 
            this.dtp_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_start.Location = new System.Drawing.Point(81, 115);
            this.dtp_start.Name = "dtp_start";
            this.dtp_start.Size = new System.Drawing.Size(102, 20);
            this.dtp_start.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "End Date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Date:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label7.Location = new System.Drawing.Point(13, 33);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 16);
            this.label7.TabIndex = 53;
            this.label7.Text = "Billing Report";
            // 
            // btn_ChangeOutput
            // 
            this.btn_ChangeOutput.Location = new System.Drawing.Point(912, 30);
            this.btn_ChangeOutput.Name = "btn_ChangeOutput";
            this.btn_ChangeOutput.Size = new System.Drawing.Size(94, 23);
            this.btn_ChangeOutput.TabIndex = 58;
            this.btn_ChangeOutput.Text = "Change Output";
            this.btn_ChangeOutput.UseVisualStyleBackColor = true;
            this.btn_ChangeOutput.Click += new System.EventHandler(this.btn_ChangeOutput_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(561, 35);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(128, 13);
            this.label16.TabIndex = 57;
            this.label16.Text = "Currently Selected Output";
            // 
            // tb_currentPrinter
            // 
            this.tb_currentPrinter.Location = new System.Drawing.Point(695, 32);
            this.tb_currentPrinter.Name = "tb_currentPrinter";
            this.tb_currentPrinter.Size = new System.Drawing.Size(198, 20);
            this.tb_currentPrinter.TabIndex = 56;
            // 
            // c1DockingManager1
            // 
            this.c1DockingManager1.ParentContainer = null;
            // 
            // gViewer1
            // 
            this.gViewer1.Location = new System.Drawing.Point(329, 80);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(677, 616);
            this.gViewer1.TabIndex = 59;
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toExcelToolStripMenuItem,
            this.toWordToolStripMenuItem,
            this.toCsvToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // toExcelToolStripMenuItem
            // 
            this.toExcelToolStripMenuItem.Name = "toExcelToolStripMenuItem";
            this.toExcelToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.toExcelToolStripMenuItem.Text = "To Excel";
            this.toExcelToolStripMenuItem.Click += new System.EventHandler(this.toExcelToolStripMenuItem_Click);
            // 
            // toWordToolStripMenuItem
            // 
            this.toWordToolStripMenuItem.Name = "toWordToolStripMenuItem";
            this.toWordToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.toWordToolStripMenuItem.Text = "To Word";
            this.toWordToolStripMenuItem.Click += new System.EventHandler(this.toWordToolStripMenuItem_Click);
            // 
            // toCsvToolStripMenuItem
            // 
            this.toCsvToolStripMenuItem.Name = "toCsvToolStripMenuItem";
            this.toCsvToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.toCsvToolStripMenuItem.Text = "To CSV";
            this.toCsvToolStripMenuItem.Click += new System.EventHandler(this.toCsvToolStripMenuItem_Click);
            // 
            // cBillingReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gViewer1);
            this.Controls.Add(this.btn_ChangeOutput);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tb_currentPrinter);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cBillingReport";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
