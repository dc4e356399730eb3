namespace xLab
{
    partial class dImportGenes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dImportGenes));
            this.label1 = new System.Windows.Forms.Label();
            this.tb_CsvFile = new System.Windows.Forms.TextBox();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.fg_Genes = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Import = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ckb_CreateResult = new System.Windows.Forms.CheckBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gcb_DefaultContainer = new xWidgets.GenericComboBoxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.gb_CreateTests = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Genes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).BeginInit();
            this.gb_CreateTests.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Import CSV";
            // 
            // tb_CsvFile
            // 
            this.tb_CsvFile.Location = new System.Drawing.Point(120, 56);
            this.tb_CsvFile.Name = "tb_CsvFile";
            this.tb_CsvFile.Size = new System.Drawing.Size(520, 20);
            this.tb_CsvFile.TabIndex = 1;
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(670, 56);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 2;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // fg_Genes
            // 
            this.fg_Genes.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Genes.Location = new System.Drawing.Point(24, 138);
            this.fg_Genes.Name = "fg_Genes";
            this.fg_Genes.Rows.DefaultSize = 19;
            this.fg_Genes.Size = new System.Drawing.Size(253, 417);
            this.fg_Genes.TabIndex = 3;
            // 
            // btn_Import
            // 
            this.btn_Import.Location = new System.Drawing.Point(670, 85);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 23);
            this.btn_Import.TabIndex = 4;
            this.btn_Import.Text = "Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(477, 347);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 6;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(29, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Import Gene File from CSV";
            // 
            // ckb_CreateResult
            // 
            this.ckb_CreateResult.AutoSize = true;
            this.ckb_CreateResult.Checked = true;
            this.ckb_CreateResult.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_CreateResult.Location = new System.Drawing.Point(32, 82);
            this.ckb_CreateResult.Name = "ckb_CreateResult";
            this.ckb_CreateResult.Size = new System.Drawing.Size(119, 17);
            this.ckb_CreateResult.TabIndex = 8;
            this.ckb_CreateResult.Text = "Create Test Results";
            this.ckb_CreateResult.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(670, 518);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 9;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(296, 518);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(356, 23);
            this.progressBar1.TabIndex = 10;
            this.progressBar1.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "List of Genes";
            // 
            // fg_Tests
            // 
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Tests.Location = new System.Drawing.Point(27, 50);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Rows.DefaultSize = 19;
            this.fg_Tests.Size = new System.Drawing.Size(420, 320);
            this.fg_Tests.TabIndex = 12;
            // 
            // gcb_DefaultContainer
            // 
            this.gcb_DefaultContainer.CodeWidth = 0;
            this.gcb_DefaultContainer.DisplayMember = "Text";
            this.gcb_DefaultContainer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_DefaultContainer.FacilityColumn = null;
            this.gcb_DefaultContainer.FacilityId = null;
            this.gcb_DefaultContainer.FormattingEnabled = true;
            this.gcb_DefaultContainer.ItemHeight = 14;
            this.gcb_DefaultContainer.Location = new System.Drawing.Point(119, 13);
            this.gcb_DefaultContainer.Name = "gcb_DefaultContainer";
            this.gcb_DefaultContainer.NameWidth = 0;
            this.gcb_DefaultContainer.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_DefaultContainer.Opts")));
            this.gcb_DefaultContainer.SelectedRow = null;
            this.gcb_DefaultContainer.Size = new System.Drawing.Size(223, 20);
            this.gcb_DefaultContainer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_DefaultContainer.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Default Container";
            // 
            // gb_CreateTests
            // 
            this.gb_CreateTests.Controls.Add(this.label4);
            this.gb_CreateTests.Controls.Add(this.gcb_DefaultContainer);
            this.gb_CreateTests.Controls.Add(this.fg_Tests);
            this.gb_CreateTests.Controls.Add(this.btn_Save);
            this.gb_CreateTests.Location = new System.Drawing.Point(298, 121);
            this.gb_CreateTests.Name = "gb_CreateTests";
            this.gb_CreateTests.Size = new System.Drawing.Size(567, 388);
            this.gb_CreateTests.TabIndex = 15;
            this.gb_CreateTests.TabStop = false;
            this.gb_CreateTests.Text = "Test Creation";
            // 
            // dImportGenes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 574);
            this.Controls.Add(this.gb_CreateTests);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.ckb_CreateResult);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.fg_Genes);
            this.Controls.Add(this.btn_Browse);
            this.Controls.Add(this.tb_CsvFile);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dImportGenes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dImportGenes";
            this.Shown += new System.EventHandler(this.dImportGenes_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Genes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).EndInit();
            this.gb_CreateTests.ResumeLayout(false);
            this.gb_CreateTests.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_CsvFile;
        private System.Windows.Forms.Button btn_Browse;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Genes;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckb_CreateResult;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tests;
        private xWidgets.GenericComboBoxEx gcb_DefaultContainer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gb_CreateTests;
    }
}
