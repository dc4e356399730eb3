namespace xLab
{
    partial class cNewPatientInquiry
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clearToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintF2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eMailtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_Type = new System.Windows.Forms.Label();
            this.btn_ChangeOutput = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_currentPrinter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lbl_FeedBack = new System.Windows.Forms.Label();
            this.gb_Viewer = new System.Windows.Forms.GroupBox();
            this.c1FlexViewer1 = new C1.Win.FlexViewer.C1FlexViewer();
            this.c1PdfDocumentSource1 = new C1.Win.C1Document.C1PdfDocumentSource(this.components);
            this.xFindPatient1 = new CommonControls.xFindPatient();
            this.menuStrip1.SuspendLayout();
            this.gb_Viewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexViewer1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem1,
            this.PrintF2ToolStripMenuItem,
            this.eMailtoolStripMenuItem1,
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(305, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // clearToolStripMenuItem1
            // 
            this.clearToolStripMenuItem1.Name = "clearToolStripMenuItem1";
            this.clearToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem1.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem1.Text = "Clear (F11)";
            this.clearToolStripMenuItem1.Click += new System.EventHandler(this.clearToolStripMenuItem1_Click);
            // 
            // PrintF2ToolStripMenuItem
            // 
            this.PrintF2ToolStripMenuItem.Name = "PrintF2ToolStripMenuItem";
            this.PrintF2ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.PrintF2ToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.PrintF2ToolStripMenuItem.Text = "Output (F2)";
            this.PrintF2ToolStripMenuItem.Click += new System.EventHandler(this.PrintF2ToolStripMenuItem_Click);
            // 
            // eMailtoolStripMenuItem1
            // 
            this.eMailtoolStripMenuItem1.Name = "eMailtoolStripMenuItem1";
            this.eMailtoolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.eMailtoolStripMenuItem1.Size = new System.Drawing.Size(71, 20);
            this.eMailtoolStripMenuItem1.Text = "eMail (F5)";
            this.eMailtoolStripMenuItem1.Click += new System.EventHandler(this.eMailtoolStripMenuItem1_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem1.Click += new System.EventHandler(this.helpF1ToolStripMenuItem1_Click);
            // 
            // lbl_Type
            // 
            this.lbl_Type.AutoSize = true;
            this.lbl_Type.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Type.ForeColor = System.Drawing.Color.Red;
            this.lbl_Type.Location = new System.Drawing.Point(13, 48);
            this.lbl_Type.Name = "lbl_Type";
            this.lbl_Type.Size = new System.Drawing.Size(50, 16);
            this.lbl_Type.TabIndex = 63;
            this.lbl_Type.Text = "label1";
            this.lbl_Type.Visible = false;
            // 
            // btn_ChangeOutput
            // 
            this.btn_ChangeOutput.Location = new System.Drawing.Point(850, 32);
            this.btn_ChangeOutput.Name = "btn_ChangeOutput";
            this.btn_ChangeOutput.Size = new System.Drawing.Size(94, 23);
            this.btn_ChangeOutput.TabIndex = 62;
            this.btn_ChangeOutput.Text = "Change Output";
            this.btn_ChangeOutput.UseVisualStyleBackColor = true;
            this.btn_ChangeOutput.Click += new System.EventHandler(this.btn_ChangeOutput_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(499, 37);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(128, 13);
            this.label16.TabIndex = 61;
            this.label16.Text = "Currently Selected Output";
            // 
            // tb_currentPrinter
            // 
            this.tb_currentPrinter.Location = new System.Drawing.Point(633, 34);
            this.tb_currentPrinter.Name = "tb_currentPrinter";
            this.tb_currentPrinter.Size = new System.Drawing.Size(198, 20);
            this.tb_currentPrinter.TabIndex = 58;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(13, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 16);
            this.label4.TabIndex = 60;
            this.label4.Text = "Patient Inquiry";
            // 
            // lbl_FeedBack
            // 
            this.lbl_FeedBack.AutoSize = true;
            this.lbl_FeedBack.Location = new System.Drawing.Point(153, 33);
            this.lbl_FeedBack.Name = "lbl_FeedBack";
            this.lbl_FeedBack.Size = new System.Drawing.Size(35, 13);
            this.lbl_FeedBack.TabIndex = 59;
            this.lbl_FeedBack.Text = "label4";
            this.lbl_FeedBack.Visible = false;
            // 
            // gb_Viewer
            // 
            this.gb_Viewer.Controls.Add(this.c1FlexViewer1);
            this.gb_Viewer.Location = new System.Drawing.Point(32, 87);
            this.gb_Viewer.Name = "gb_Viewer";
            this.gb_Viewer.Size = new System.Drawing.Size(962, 602);
            this.gb_Viewer.TabIndex = 65;
            this.gb_Viewer.TabStop = false;
            this.gb_Viewer.Visible = false;
            // 
            // c1FlexViewer1
            // 
            this.c1FlexViewer1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.c1FlexViewer1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.c1FlexViewer1.ContextMenuElements.DeselectAll.Visible = false;
            this.c1FlexViewer1.ContextMenuElements.FindText.Visible = false;
            this.c1FlexViewer1.ContextMenuElements.SelectAll.Visible = false;
            this.c1FlexViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexViewer1.DocumentSource = this.c1PdfDocumentSource1;
            this.c1FlexViewer1.Location = new System.Drawing.Point(3, 16);
            this.c1FlexViewer1.Name = "c1FlexViewer1";
            this.c1FlexViewer1.RibbonElements.FindTextTool.Visible = false;
            this.c1FlexViewer1.RibbonElements.Landscape.Visible = false;
            this.c1FlexViewer1.RibbonElements.Outlines.Visible = false;
            this.c1FlexViewer1.RibbonElements.PageSetup.Visible = false;
            this.c1FlexViewer1.RibbonElements.Parameters.Visible = false;
            this.c1FlexViewer1.RibbonElements.Portrait.Visible = false;
            this.c1FlexViewer1.RibbonElements.PrintLayout.Visible = false;
            this.c1FlexViewer1.RibbonElements.Refresh.Visible = false;
            this.c1FlexViewer1.RibbonElements.SelectTextTool.Visible = false;
            this.c1FlexViewer1.RibbonElements.StopLoading.Visible = false;
            this.c1FlexViewer1.Size = new System.Drawing.Size(956, 583);
            this.c1FlexViewer1.TabIndex = 0;
            this.c1FlexViewer1.UserEnabledActions = 9223372036452122623L;
            // 
            // xFindPatient1
            // 
            this.xFindPatient1.BackColor = System.Drawing.Color.Turquoise;
            this.xFindPatient1.ForeColor = System.Drawing.SystemColors.Control;
            this.xFindPatient1.Location = new System.Drawing.Point(31, 87);
            this.xFindPatient1.Name = "xFindPatient1";
            this.xFindPatient1.selectedAccession = "";
            this.xFindPatient1.selectedMRN = "";
            this.xFindPatient1.selectedType = CommonControls.xFindPatientType.MRN;
            this.xFindPatient1.Size = new System.Drawing.Size(890, 326);
            this.xFindPatient1.TabIndex = 64;
            // 
            // cNewPatientInquiry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Viewer);
            this.Controls.Add(this.xFindPatient1);
            this.Controls.Add(this.lbl_Type);
            this.Controls.Add(this.btn_ChangeOutput);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tb_currentPrinter);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_FeedBack);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cNewPatientInquiry";
            this.Size = new System.Drawing.Size(1024, 710);
            this.Load += new System.EventHandler(this.cNewPatientInquiry_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Viewer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexViewer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem PrintF2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMailtoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private System.Windows.Forms.Label lbl_Type;
        private System.Windows.Forms.Button btn_ChangeOutput;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tb_currentPrinter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbl_FeedBack;
        private CommonControls.xFindPatient xFindPatient1;
        private System.Windows.Forms.GroupBox gb_Viewer;
        private C1.Win.FlexViewer.C1FlexViewer c1FlexViewer1;
        private C1.Win.C1Document.C1PdfDocumentSource c1PdfDocumentSource1;
    }
}
