namespace xLab.ScreenControls
{
    partial class cZipAndEmail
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Parameters = new System.Windows.Forms.GroupBox();
            this.fg_Files = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Start = new System.Windows.Forms.Button();
            this.ckb_RemoveAfterEmail = new System.Windows.Forms.CheckBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_BrowseTemp = new System.Windows.Forms.Button();
            this.btn_BrowseSource = new System.Windows.Forms.Button();
            this.tb_TempDirectory = new System.Windows.Forms.TextBox();
            this.tb_SourceDirectory = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.gb_Parameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Files)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(217, 24);
            this.menuStrip1.TabIndex = 50;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.saveToolStripMenuItem.Text = "Save(F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.clearToolStripMenuItem.Text = "Clear(F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // gb_Parameters
            // 
            this.gb_Parameters.Controls.Add(this.progressBar1);
            this.gb_Parameters.Controls.Add(this.fg_Files);
            this.gb_Parameters.Controls.Add(this.btn_Start);
            this.gb_Parameters.Controls.Add(this.ckb_RemoveAfterEmail);
            this.gb_Parameters.Controls.Add(this.textBox3);
            this.gb_Parameters.Controls.Add(this.label3);
            this.gb_Parameters.Controls.Add(this.btn_BrowseTemp);
            this.gb_Parameters.Controls.Add(this.btn_BrowseSource);
            this.gb_Parameters.Controls.Add(this.tb_TempDirectory);
            this.gb_Parameters.Controls.Add(this.tb_SourceDirectory);
            this.gb_Parameters.Controls.Add(this.label2);
            this.gb_Parameters.Controls.Add(this.label1);
            this.gb_Parameters.Location = new System.Drawing.Point(11, 43);
            this.gb_Parameters.Name = "gb_Parameters";
            this.gb_Parameters.Size = new System.Drawing.Size(978, 644);
            this.gb_Parameters.TabIndex = 51;
            this.gb_Parameters.TabStop = false;
            this.gb_Parameters.Text = "Parameters";
            // 
            // fg_Files
            // 
            this.fg_Files.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Files.Location = new System.Drawing.Point(28, 182);
            this.fg_Files.Name = "fg_Files";
            this.fg_Files.Size = new System.Drawing.Size(921, 439);
            this.fg_Files.TabIndex = 10;
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(897, 94);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 9;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // ckb_RemoveAfterEmail
            // 
            this.ckb_RemoveAfterEmail.AutoSize = true;
            this.ckb_RemoveAfterEmail.Location = new System.Drawing.Point(648, 61);
            this.ckb_RemoveAfterEmail.Name = "ckb_RemoveAfterEmail";
            this.ckb_RemoveAfterEmail.Size = new System.Drawing.Size(138, 17);
            this.ckb_RemoveAfterEmail.TabIndex = 8;
            this.ckb_RemoveAfterEmail.Text = "Remove When Emailed";
            this.ckb_RemoveAfterEmail.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(147, 91);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(392, 20);
            this.textBox3.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(68, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Email Address";
            // 
            // btn_BrowseTemp
            // 
            this.btn_BrowseTemp.Location = new System.Drawing.Point(545, 56);
            this.btn_BrowseTemp.Name = "btn_BrowseTemp";
            this.btn_BrowseTemp.Size = new System.Drawing.Size(75, 23);
            this.btn_BrowseTemp.TabIndex = 5;
            this.btn_BrowseTemp.Text = "Browse";
            this.btn_BrowseTemp.UseVisualStyleBackColor = true;
            this.btn_BrowseTemp.Click += new System.EventHandler(this.btn_BrowseTemp_Click);
            // 
            // btn_BrowseSource
            // 
            this.btn_BrowseSource.Location = new System.Drawing.Point(545, 28);
            this.btn_BrowseSource.Name = "btn_BrowseSource";
            this.btn_BrowseSource.Size = new System.Drawing.Size(75, 23);
            this.btn_BrowseSource.TabIndex = 4;
            this.btn_BrowseSource.Text = "Browse";
            this.btn_BrowseSource.UseVisualStyleBackColor = true;
            this.btn_BrowseSource.Click += new System.EventHandler(this.btn_BrowseSource_Click);
            // 
            // tb_TempDirectory
            // 
            this.tb_TempDirectory.Location = new System.Drawing.Point(147, 59);
            this.tb_TempDirectory.Name = "tb_TempDirectory";
            this.tb_TempDirectory.Size = new System.Drawing.Size(392, 20);
            this.tb_TempDirectory.TabIndex = 3;
            // 
            // tb_SourceDirectory
            // 
            this.tb_SourceDirectory.Location = new System.Drawing.Point(147, 30);
            this.tb_SourceDirectory.Name = "tb_SourceDirectory";
            this.tb_SourceDirectory.Size = new System.Drawing.Size(392, 20);
            this.tb_SourceDirectory.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Temporary Directory";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Source Directory";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(28, 133);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(921, 14);
            this.progressBar1.TabIndex = 11;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // cZipAndEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Parameters);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cZipAndEmail";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Parameters.ResumeLayout(false);
            this.gb_Parameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Files)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Parameters;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.CheckBox ckb_RemoveAfterEmail;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_BrowseTemp;
        private System.Windows.Forms.Button btn_BrowseSource;
        private System.Windows.Forms.TextBox tb_TempDirectory;
        private System.Windows.Forms.TextBox tb_SourceDirectory;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Files;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
