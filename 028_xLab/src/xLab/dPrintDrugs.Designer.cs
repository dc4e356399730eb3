namespace xLab
{
    partial class dPrintDrugs
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Selections;
        private System.Windows.Forms.CheckBox ckb_DrugClass;
        private System.Windows.Forms.CheckBox ckb_ParentDrugs;
        private System.Windows.Forms.CheckBox ckb_Relationships;
        private System.Windows.Forms.CheckBox ckb_SV;
        private System.Windows.Forms.CheckBox ckb_Drugs;
        private System.Windows.Forms.ComboBox cb_OutPut;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Label lbl_Output;
        private GhostViewer.gViewer gViewer1;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Selections = new System.Windows.Forms.GroupBox();
            this.ckb_DrugClass = new System.Windows.Forms.CheckBox();
            this.ckb_ParentDrugs = new System.Windows.Forms.CheckBox();
            this.ckb_Drugs = new System.Windows.Forms.CheckBox();
            this.ckb_SV = new System.Windows.Forms.CheckBox();
            this.ckb_Relationships = new System.Windows.Forms.CheckBox();
            this.cb_OutPut = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.lbl_Output = new System.Windows.Forms.Label();
            this.gViewer1 = new GhostViewer.gViewer();
            this.menuStrip1.SuspendLayout();
            this.gb_Selections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.outputToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
            this.menuStrip1.TabIndex = 40;
            this.menuStrip1.Text = "menuStrip1";
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += delegate { this.clearCkBoxes(); };
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.outputToolStripMenuItem.Text = "Output";
            this.outputToolStripMenuItem.Click += new System.EventHandler(this.outputToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += delegate { this.Close(); };
            this.gb_Selections.Controls.Add(this.gViewer1);
            this.gb_Selections.Controls.Add(this.lbl_Output);
            this.gb_Selections.Controls.Add(this.cb_OutPut);
            this.gb_Selections.Controls.Add(this.label7);
            this.gb_Selections.Controls.Add(this.ckb_Relationships);
            this.gb_Selections.Controls.Add(this.ckb_SV);
            this.gb_Selections.Controls.Add(this.ckb_Drugs);
            this.gb_Selections.Controls.Add(this.ckb_ParentDrugs);
            this.gb_Selections.Controls.Add(this.ckb_DrugClass);
            this.gb_Selections.Location = new System.Drawing.Point(12, 40);
            this.gb_Selections.Name = "gb_Selections";
            this.gb_Selections.Size = new System.Drawing.Size(499, 219);
            this.gb_Selections.TabIndex = 41;
            this.gb_Selections.TabStop = false;
            this.ckb_DrugClass.AutoSize = true;
            this.ckb_DrugClass.Location = new System.Drawing.Point(51, 28);
            this.ckb_DrugClass.Name = "ckb_DrugClass";
            this.ckb_DrugClass.Size = new System.Drawing.Size(112, 17);
            this.ckb_DrugClass.TabIndex = 0;
            this.ckb_DrugClass.Text = "Output Drug Class";
            this.ckb_DrugClass.UseVisualStyleBackColor = true;
            this.ckb_DrugClass.CheckedChanged += new System.EventHandler(this.ckb_CheckChanged);
            this.ckb_ParentDrugs.AutoSize = true;
            this.ckb_ParentDrugs.Location = new System.Drawing.Point(51, 51);
            this.ckb_ParentDrugs.Name = "ckb_ParentDrugs";
            this.ckb_ParentDrugs.Size = new System.Drawing.Size(123, 17);
            this.ckb_ParentDrugs.TabIndex = 1;
            this.ckb_ParentDrugs.Text = "Output Parent Drugs";
            this.ckb_ParentDrugs.UseVisualStyleBackColor = true;
            this.ckb_Drugs.AutoSize = true;
            this.ckb_Drugs.Location = new System.Drawing.Point(51, 74);
            this.ckb_Drugs.Name = "ckb_Drugs";
            this.ckb_Drugs.Size = new System.Drawing.Size(89, 17);
            this.ckb_Drugs.TabIndex = 2;
            this.ckb_Drugs.Text = "Output Drugs";
            this.ckb_Drugs.UseVisualStyleBackColor = true;
            this.ckb_SV.AutoSize = true;
            this.ckb_SV.Location = new System.Drawing.Point(51, 97);
            this.ckb_SV.Name = "ckb_SV";
            this.ckb_SV.Size = new System.Drawing.Size(144, 17);
            this.ckb_SV.TabIndex = 3;
            this.ckb_SV.Text = "Output Specimen Validity";
            this.ckb_SV.UseVisualStyleBackColor = true;
            this.ckb_Relationships.AutoSize = true;
            this.ckb_Relationships.Location = new System.Drawing.Point(51, 120);
            this.ckb_Relationships.Name = "ckb_Relationships";
            this.ckb_Relationships.Size = new System.Drawing.Size(124, 17);
            this.ckb_Relationships.TabIndex = 4;
            this.ckb_Relationships.Text = "Output Relationships";
            this.ckb_Relationships.UseVisualStyleBackColor = true;
            this.cb_OutPut.FormattingEnabled = true;
            this.cb_OutPut.Location = new System.Drawing.Point(130, 152);
            this.cb_OutPut.Name = "cb_OutPut";
            this.cb_OutPut.Size = new System.Drawing.Size(189, 21);
            this.cb_OutPut.TabIndex = 41;
            this.cb_OutPut.SelectedIndexChanged += new System.EventHandler(this.cb_OutPut_SelectedIndexChanged);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(50, 155);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 13);
            this.label7.TabIndex = 40;
            this.label7.Text = "Output to:";
            this.err.ContainerControl = this;
            this.lbl_Output.AutoSize = true;
            this.lbl_Output.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Output.ForeColor = System.Drawing.Color.Red;
            this.lbl_Output.Location = new System.Drawing.Point(253, 74);
            this.lbl_Output.Name = "lbl_Output";
            this.lbl_Output.Size = new System.Drawing.Size(210, 13);
            this.lbl_Output.TabIndex = 42;
            this.lbl_Output.Text = "You must select at least one Output";
            this.lbl_Output.Visible = false;
            this.gViewer1.Location = new System.Drawing.Point(0, 10);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(907, 600);
            this.gViewer1.TabIndex = 57;
            this.gViewer1.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.gb_Selections);
            this.Controls.Add(this.menuStrip1);
            this.Name = "dPrintDrugs";
            this.Text = "dPrintDrugs";
            this.Shown += new System.EventHandler(this.dPrintDrugs_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Selections.ResumeLayout(false);
            this.gb_Selections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
