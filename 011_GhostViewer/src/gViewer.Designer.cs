namespace GhostViewer
{
    partial class gViewer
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(gViewer));
            this.toolStrip1 = new global::System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new global::System.Windows.Forms.ToolStripLabel();
            this.tbPageFirst = new global::System.Windows.Forms.ToolStripButton();
            this.tbPagePrevious = new global::System.Windows.Forms.ToolStripButton();
            this.tbPageNumber = new global::System.Windows.Forms.ToolStripTextBox();
            this.tbTotalPages = new global::System.Windows.Forms.ToolStripLabel();
            this.tbPageNext = new global::System.Windows.Forms.ToolStripButton();
            this.tbPageLast = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new global::System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new global::System.Windows.Forms.ToolStripLabel();
            this.tpZoomOut = new global::System.Windows.Forms.ToolStripButton();
            this.tpZoomIn = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrint = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripExcel = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripWord = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripCSV = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripFile = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripFax = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripEmail = new global::System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel1 = new global::System.Windows.Forms.FlowLayoutPanel();
            this.pbPage = new global::System.Windows.Forms.PictureBox();
            this.printDialog = new global::System.Windows.Forms.PrintDialog();
            this.toolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbPage)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = global::System.Drawing.Color.White;
            this.toolStrip1.Font = new global::System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip1.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new global::System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tbPageFirst,
            this.tbPagePrevious,
            this.tbPageNumber,
            this.tbTotalPages,
            this.tbPageNext,
            this.tbPageLast,
            this.toolStripLabel3,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.tpZoomOut,
            this.tpZoomIn,
            this.toolStripSeparator2,
            this.toolStripPrint,
            this.toolStripExcel,
            this.toolStripWord,
            this.toolStripCSV,
            this.toolStripFile,
            this.toolStripFax,
            this.toolStripEmail,
            this.toolStripSeparator3,
            this.toolStripButton1});
            this.toolStrip1.LayoutStyle = global::System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new global::System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new global::System.Windows.Forms.Padding(5);
            this.toolStrip1.RenderMode = global::System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new global::System.Drawing.Size(613, 44);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new global::System.Drawing.Size(51, 31);
            this.toolStripLabel1.Text = "    Page: ";
            // 
            // tbPageFirst
            // 
            this.tbPageFirst.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPageFirst.Image = ((global::System.Drawing.Image)(resources.GetObject("tbPageFirst.Image")));
            this.tbPageFirst.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbPageFirst.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tbPageFirst.Name = "tbPageFirst";
            this.tbPageFirst.Size = new global::System.Drawing.Size(28, 31);
            this.tbPageFirst.Text = "toolStripButton1";
            this.tbPageFirst.ToolTipText = "First Page";
            this.tbPageFirst.Click += new global::System.EventHandler(this.tbPageFirst_Click);
            // 
            // tbPagePrevious
            // 
            this.tbPagePrevious.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPagePrevious.Image = ((global::System.Drawing.Image)(resources.GetObject("tbPagePrevious.Image")));
            this.tbPagePrevious.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbPagePrevious.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tbPagePrevious.Name = "tbPagePrevious";
            this.tbPagePrevious.Size = new global::System.Drawing.Size(28, 31);
            this.tbPagePrevious.Text = "toolStripButton2";
            this.tbPagePrevious.ToolTipText = "Previous Page";
            this.tbPagePrevious.Click += new global::System.EventHandler(this.tbPagePrevious_Click);
            // 
            // tbPageNumber
            // 
            this.tbPageNumber.Font = new global::System.Drawing.Font("Segoe UI", 9F);
            this.tbPageNumber.Name = "tbPageNumber";
            this.tbPageNumber.Size = new global::System.Drawing.Size(40, 34);
            this.tbPageNumber.TextChanged += new global::System.EventHandler(this.tbPageNumber_TextChanged);
            // 
            // tbTotalPages
            // 
            this.tbTotalPages.Name = "tbTotalPages";
            this.tbTotalPages.Size = new global::System.Drawing.Size(0, 31);
            // 
            // tbPageNext
            // 
            this.tbPageNext.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPageNext.Image = ((global::System.Drawing.Image)(resources.GetObject("tbPageNext.Image")));
            this.tbPageNext.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbPageNext.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tbPageNext.Name = "tbPageNext";
            this.tbPageNext.Size = new global::System.Drawing.Size(28, 31);
            this.tbPageNext.Text = "toolStripButton3";
            this.tbPageNext.ToolTipText = "Next Page";
            this.tbPageNext.Click += new global::System.EventHandler(this.tbPageNext_Click);
            // 
            // tbPageLast
            // 
            this.tbPageLast.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPageLast.Image = ((global::System.Drawing.Image)(resources.GetObject("tbPageLast.Image")));
            this.tbPageLast.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbPageLast.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tbPageLast.Name = "tbPageLast";
            this.tbPageLast.Size = new global::System.Drawing.Size(28, 31);
            this.tbPageLast.Text = "toolStripButton4";
            this.tbPageLast.ToolTipText = "LastPage";
            this.tbPageLast.Click += new global::System.EventHandler(this.tbPageLast_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new global::System.Drawing.Size(19, 31);
            this.toolStripLabel3.Text = "    ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 34);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new global::System.Drawing.Size(19, 31);
            this.toolStripLabel2.Text = "    ";
            // 
            // tpZoomOut
            // 
            this.tpZoomOut.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tpZoomOut.Image = ((global::System.Drawing.Image)(resources.GetObject("tpZoomOut.Image")));
            this.tpZoomOut.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tpZoomOut.Name = "tpZoomOut";
            this.tpZoomOut.Size = new global::System.Drawing.Size(28, 31);
            this.tpZoomOut.Text = "-";
            this.tpZoomOut.ToolTipText = "Zoom Out";
            this.tpZoomOut.Click += new global::System.EventHandler(this.tpZoomOut_Click);
            // 
            // tpZoomIn
            // 
            this.tpZoomIn.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tpZoomIn.Image = ((global::System.Drawing.Image)(resources.GetObject("tpZoomIn.Image")));
            this.tpZoomIn.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tpZoomIn.Name = "tpZoomIn";
            this.tpZoomIn.Size = new global::System.Drawing.Size(28, 31);
            this.tpZoomIn.Text = "+";
            this.tpZoomIn.ToolTipText = "Zoom In";
            this.tpZoomIn.Click += new global::System.EventHandler(this.tpZoomIn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 34);
            // 
            // toolStripPrint
            // 
            this.toolStripPrint.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrint.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripPrint.Image")));
            this.toolStripPrint.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripPrint.Name = "toolStripPrint";
            this.toolStripPrint.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripPrint.Tag = "Print";
            this.toolStripPrint.Text = "toolStripButton1";
            this.toolStripPrint.ToolTipText = "Print";
            this.toolStripPrint.Visible = false;
            this.toolStripPrint.Click += new global::System.EventHandler(this.toolStripPrint_Click);
            // 
            // toolStripExcel
            // 
            this.toolStripExcel.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripExcel.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripExcel.Image")));
            this.toolStripExcel.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripExcel.Name = "toolStripExcel";
            this.toolStripExcel.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripExcel.Tag = "Excel";
            this.toolStripExcel.Text = "Excel";
            this.toolStripExcel.Visible = false;
            this.toolStripExcel.Click += new global::System.EventHandler(this.toolStripExcel_Click);
            // 
            // toolStripWord
            // 
            this.toolStripWord.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripWord.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripWord.Image")));
            this.toolStripWord.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripWord.Name = "toolStripWord";
            this.toolStripWord.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripWord.Tag = "Word";
            this.toolStripWord.Text = "toolStripButton1";
            this.toolStripWord.ToolTipText = "Export to MS Word";
            this.toolStripWord.Visible = false;
            this.toolStripWord.Click += new global::System.EventHandler(this.toolStripWord_Click);
            // 
            // toolStripCSV
            // 
            this.toolStripCSV.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCSV.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripCSV.Image")));
            this.toolStripCSV.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripCSV.Name = "toolStripCSV";
            this.toolStripCSV.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripCSV.Tag = "CSV";
            this.toolStripCSV.Text = "toolStripButton1";
            this.toolStripCSV.ToolTipText = "Export to CSV";
            this.toolStripCSV.Visible = false;
            this.toolStripCSV.Click += new global::System.EventHandler(this.toolStripCSV_Click);
            // 
            // toolStripFile
            // 
            this.toolStripFile.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFile.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripFile.Image")));
            this.toolStripFile.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripFile.Name = "toolStripFile";
            this.toolStripFile.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripFile.Tag = "File";
            this.toolStripFile.Text = "toolStripButton1";
            this.toolStripFile.ToolTipText = "Export PDF to File";
            this.toolStripFile.Visible = false;
            this.toolStripFile.Click += new global::System.EventHandler(this.toolStripFile_Click);
            // 
            // toolStripFax
            // 
            this.toolStripFax.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFax.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripFax.Image")));
            this.toolStripFax.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripFax.Name = "toolStripFax";
            this.toolStripFax.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripFax.Tag = "Fax";
            this.toolStripFax.Text = "toolStripButton1";
            this.toolStripFax.ToolTipText = "Fax";
            this.toolStripFax.Visible = false;
            this.toolStripFax.Click += new global::System.EventHandler(this.toolStripFax_Click);
            // 
            // toolStripEmail
            // 
            this.toolStripEmail.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEmail.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripEmail.Image")));
            this.toolStripEmail.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripEmail.Name = "toolStripEmail";
            this.toolStripEmail.Size = new global::System.Drawing.Size(28, 31);
            this.toolStripEmail.Tag = "Email";
            this.toolStripEmail.Text = "toolStripButton1";
            this.toolStripEmail.Visible = false;
            this.toolStripEmail.Click += new global::System.EventHandler(this.toolStripEmail_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = global::System.Drawing.SystemColors.ControlDark;
            this.flowLayoutPanel1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.pbPage);
            this.flowLayoutPanel1.Location = new global::System.Drawing.Point(3, 43);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new global::System.Drawing.Size(607, 471);
            this.flowLayoutPanel1.TabIndex = 4;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // pbPage
            // 
            this.pbPage.Location = new global::System.Drawing.Point(3, 3);
            this.pbPage.Name = "pbPage";
            this.pbPage.Size = new global::System.Drawing.Size(100, 100);
            this.pbPage.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbPage.TabIndex = 0;
            this.pbPage.TabStop = false;
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new global::System.Drawing.Size(6, 34);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new global::System.Drawing.Size(40, 31);
            this.toolStripButton1.Tag = "Close";
            this.toolStripButton1.Text = "Close";
            this.toolStripButton1.Click += new global::System.EventHandler(this.toolStripButton1_Click);
            // 
            // gViewer
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "gViewer";
            this.Size = new global::System.Drawing.Size(613, 517);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbPage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private global::System.Windows.Forms.ToolStrip toolStrip1;
        private global::System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private global::System.Windows.Forms.ToolStripButton tbPageFirst;
        private global::System.Windows.Forms.ToolStripButton tbPagePrevious;
        private global::System.Windows.Forms.ToolStripTextBox tbPageNumber;
        private global::System.Windows.Forms.ToolStripLabel tbTotalPages;
        private global::System.Windows.Forms.ToolStripButton tbPageNext;
        private global::System.Windows.Forms.ToolStripButton tbPageLast;
        private global::System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private global::System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private global::System.Windows.Forms.ToolStripButton tpZoomOut;
        private global::System.Windows.Forms.ToolStripButton tpZoomIn;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private global::System.Windows.Forms.PictureBox pbPage;
        private global::System.Windows.Forms.PrintDialog printDialog;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private global::System.Windows.Forms.ToolStripButton toolStripPrint;
        private global::System.Windows.Forms.ToolStripButton toolStripExcel;
        private global::System.Windows.Forms.ToolStripButton toolStripWord;
        private global::System.Windows.Forms.ToolStripButton toolStripCSV;
        private global::System.Windows.Forms.ToolStripButton toolStripFile;
        private global::System.Windows.Forms.ToolStripButton toolStripFax;
        private global::System.Windows.Forms.ToolStripButton toolStripEmail;
        private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private global::System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
