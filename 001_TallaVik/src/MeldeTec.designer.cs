namespace TallaVik
{
    partial class MeldeTec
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
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.Tab_ControlImportPhysicians = new System.Windows.Forms.TabControl();
            this.tab_CsvLocations = new System.Windows.Forms.TabPage();
            this.fg_Locations = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_CsvPhysicians = new System.Windows.Forms.TabPage();
            this.fg_Physicians = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_ImportCsv = new System.Windows.Forms.Button();
            this.btn_BrowseCsv = new System.Windows.Forms.Button();
            this.tb_CSVFile = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1TaskbarButton1 = new C1.Win.C1Win7Pack.C1TaskbarButton(this.components);
            this.btn_Done = new System.Windows.Forms.Button();
            this.pb_Progress = new System.Windows.Forms.ProgressBar();
            this.lbl_Reading = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.Tab_ControlImportPhysicians.SuspendLayout();
            this.tab_CsvLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Locations)).BeginInit();
            this.tab_CsvPhysicians.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Physicians)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(22, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(974, 701);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pb_Progress);
            this.tabPage1.Controls.Add(this.Tab_ControlImportPhysicians);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(966, 675);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Import ZALVONO Physicians";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Tab_ControlImportPhysicians
            // 
            this.Tab_ControlImportPhysicians.Controls.Add(this.tab_CsvLocations);
            this.Tab_ControlImportPhysicians.Controls.Add(this.tab_CsvPhysicians);
            this.Tab_ControlImportPhysicians.Location = new System.Drawing.Point(11, 115);
            this.Tab_ControlImportPhysicians.Name = "Tab_ControlImportPhysicians";
            this.Tab_ControlImportPhysicians.SelectedIndex = 0;
            this.Tab_ControlImportPhysicians.Size = new System.Drawing.Size(703, 515);
            this.Tab_ControlImportPhysicians.TabIndex = 1;
            // 
            // tab_CsvLocations
            // 
            this.tab_CsvLocations.Controls.Add(this.fg_Locations);
            this.tab_CsvLocations.Location = new System.Drawing.Point(4, 22);
            this.tab_CsvLocations.Name = "tab_CsvLocations";
            this.tab_CsvLocations.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CsvLocations.Size = new System.Drawing.Size(695, 489);
            this.tab_CsvLocations.TabIndex = 0;
            this.tab_CsvLocations.Text = "Locations";
            this.tab_CsvLocations.UseVisualStyleBackColor = true;
            // 
            // fg_Locations
            // 
            this.fg_Locations.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Locations.Location = new System.Drawing.Point(6, 6);
            this.fg_Locations.Name = "fg_Locations";
            this.fg_Locations.Size = new System.Drawing.Size(683, 477);
            this.fg_Locations.TabIndex = 0;
            // 
            // tab_CsvPhysicians
            // 
            this.tab_CsvPhysicians.Controls.Add(this.fg_Physicians);
            this.tab_CsvPhysicians.Location = new System.Drawing.Point(4, 22);
            this.tab_CsvPhysicians.Name = "tab_CsvPhysicians";
            this.tab_CsvPhysicians.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CsvPhysicians.Size = new System.Drawing.Size(695, 489);
            this.tab_CsvPhysicians.TabIndex = 1;
            this.tab_CsvPhysicians.Text = "Physicians";
            this.tab_CsvPhysicians.UseVisualStyleBackColor = true;
            // 
            // fg_Physicians
            // 
            this.fg_Physicians.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Physicians.Location = new System.Drawing.Point(6, 6);
            this.fg_Physicians.Name = "fg_Physicians";
            this.fg_Physicians.Size = new System.Drawing.Size(683, 477);
            this.fg_Physicians.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbl_Reading);
            this.groupBox1.Controls.Add(this.btn_Done);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btn_ImportCsv);
            this.groupBox1.Controls.Add(this.btn_BrowseCsv);
            this.groupBox1.Controls.Add(this.tb_CSVFile);
            this.groupBox1.Location = new System.Drawing.Point(11, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(949, 81);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SETUP";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Location of CSV File";
            // 
            // btn_ImportCsv
            // 
            this.btn_ImportCsv.Location = new System.Drawing.Point(622, 22);
            this.btn_ImportCsv.Name = "btn_ImportCsv";
            this.btn_ImportCsv.Size = new System.Drawing.Size(75, 23);
            this.btn_ImportCsv.TabIndex = 2;
            this.btn_ImportCsv.Text = "Import";
            this.btn_ImportCsv.UseVisualStyleBackColor = true;
            this.btn_ImportCsv.Click += new System.EventHandler(this.btn_ImportCsv_Click);
            // 
            // btn_BrowseCsv
            // 
            this.btn_BrowseCsv.Location = new System.Drawing.Point(506, 22);
            this.btn_BrowseCsv.Name = "btn_BrowseCsv";
            this.btn_BrowseCsv.Size = new System.Drawing.Size(75, 23);
            this.btn_BrowseCsv.TabIndex = 1;
            this.btn_BrowseCsv.Text = "Browse";
            this.btn_BrowseCsv.UseVisualStyleBackColor = true;
            this.btn_BrowseCsv.Click += new System.EventHandler(this.btn_BrowseCsv_Click);
            // 
            // tb_CSVFile
            // 
            this.tb_CSVFile.Location = new System.Drawing.Point(115, 24);
            this.tb_CSVFile.Name = "tb_CSVFile";
            this.tb_CSVFile.Size = new System.Drawing.Size(385, 20);
            this.tb_CSVFile.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.c1FlexGrid1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(966, 675);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.c1FlexGrid1.Location = new System.Drawing.Point(382, 167);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Size = new System.Drawing.Size(240, 150);
            this.c1FlexGrid1.TabIndex = 0;
            // 
            // c1TaskbarButton1
            // 
            this.c1TaskbarButton1.ContainerForm = this;
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(868, 52);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 4;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // pb_Progress
            // 
            this.pb_Progress.Location = new System.Drawing.Point(12, 93);
            this.pb_Progress.Name = "pb_Progress";
            this.pb_Progress.Size = new System.Drawing.Size(948, 16);
            this.pb_Progress.TabIndex = 2;
            // 
            // lbl_Reading
            // 
            this.lbl_Reading.AutoSize = true;
            this.lbl_Reading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Reading.Location = new System.Drawing.Point(7, 62);
            this.lbl_Reading.Name = "lbl_Reading";
            this.lbl_Reading.Size = new System.Drawing.Size(54, 13);
            this.lbl_Reading.TabIndex = 6;
            this.lbl_Reading.Text = "Reading";
            // 
            // MeldeTec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 756);
            this.Controls.Add(this.tabControl1);
            this.Name = "MeldeTec";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZALVONO Physician Import";
            this.Load += new System.EventHandler(this.MeldeTec_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.Tab_ControlImportPhysicians.ResumeLayout(false);
            this.tab_CsvLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Locations)).EndInit();
            this.tab_CsvPhysicians.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Physicians)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabControl Tab_ControlImportPhysicians;
        private System.Windows.Forms.TabPage tab_CsvLocations;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Locations;
        private System.Windows.Forms.TabPage tab_CsvPhysicians;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_ImportCsv;
        private System.Windows.Forms.Button btn_BrowseCsv;
        private System.Windows.Forms.TextBox tb_CSVFile;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Physicians;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.Button btn_Done;
        private C1.Win.C1Win7Pack.C1TaskbarButton c1TaskbarButton1;
        private System.Windows.Forms.ProgressBar pb_Progress;
        private System.Windows.Forms.Label lbl_Reading;
    }
}
