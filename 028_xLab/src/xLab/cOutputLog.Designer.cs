namespace xLab
{
    partial class cOutputLog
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_queue = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Detail = new System.Windows.Forms.GroupBox();
            this.gViewer1 = new GhostViewer.gViewer();
            this.btn_DeleteQue = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rtb_Exceptions = new System.Windows.Forms.RichTextBox();
            this.rtb_Data = new System.Windows.Forms.RichTextBox();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.dtp_Purge = new System.Windows.Forms.DateTimePicker();
            this.btn_purge = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_device = new System.Windows.Forms.ComboBox();
            this.cb_Status = new System.Windows.Forms.ComboBox();
            this.cb_DeviceType = new System.Windows.Forms.ComboBox();
            this.cb_QueueType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btn_Search = new System.Windows.Forms.Button();
            this.tb_Search = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_TotalInQueue = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_ListEntries = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btn_errors = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_queue)).BeginInit();
            this.gb_Detail.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpF1ToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(79, 24);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // fg_queue
            // 
            this.fg_queue.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_queue.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_queue.Location = new System.Drawing.Point(31, 137);
            this.fg_queue.Name = "fg_queue";
            this.fg_queue.Rows.DefaultSize = 19;
            this.fg_queue.Size = new System.Drawing.Size(614, 557);
            this.fg_queue.TabIndex = 9;
            this.fg_queue.RowColChange += new System.EventHandler(this.fg_queue_RowColChange);
            // 
            // gb_Detail
            // 
            this.gb_Detail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Detail.Controls.Add(this.gViewer1);
            this.gb_Detail.Controls.Add(this.btn_DeleteQue);
            this.gb_Detail.Controls.Add(this.label2);
            this.gb_Detail.Controls.Add(this.label1);
            this.gb_Detail.Controls.Add(this.rtb_Exceptions);
            this.gb_Detail.Controls.Add(this.rtb_Data);
            this.gb_Detail.Location = new System.Drawing.Point(663, 135);
            this.gb_Detail.Name = "gb_Detail";
            this.gb_Detail.Size = new System.Drawing.Size(340, 572);
            this.gb_Detail.TabIndex = 10;
            this.gb_Detail.TabStop = false;
            this.gb_Detail.Text = "Details";
            // 
            // gViewer1
            // 
            this.gViewer1.Location = new System.Drawing.Point(4, 120);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(330, 216);
            this.gViewer1.TabIndex = 6;
            // 
            // btn_DeleteQue
            // 
            this.btn_DeleteQue.Location = new System.Drawing.Point(17, 530);
            this.btn_DeleteQue.Name = "btn_DeleteQue";
            this.btn_DeleteQue.Size = new System.Drawing.Size(129, 23);
            this.btn_DeleteQue.TabIndex = 5;
            this.btn_DeleteQue.Text = "Delete Transaction";
            this.btn_DeleteQue.UseVisualStyleBackColor = true;
            this.btn_DeleteQue.Click += new System.EventHandler(this.btn_DeleteQue_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Message";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 339);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Exceptions";
            // 
            // rtb_Exceptions
            // 
            this.rtb_Exceptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_Exceptions.Location = new System.Drawing.Point(13, 355);
            this.rtb_Exceptions.Name = "rtb_Exceptions";
            this.rtb_Exceptions.ReadOnly = true;
            this.rtb_Exceptions.Size = new System.Drawing.Size(291, 150);
            this.rtb_Exceptions.TabIndex = 2;
            this.rtb_Exceptions.Text = "";
            // 
            // rtb_Data
            // 
            this.rtb_Data.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_Data.EnableAutoDragDrop = true;
            this.rtb_Data.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_Data.Location = new System.Drawing.Point(13, 48);
            this.rtb_Data.Name = "rtb_Data";
            this.rtb_Data.ReadOnly = true;
            this.rtb_Data.Size = new System.Drawing.Size(321, 81);
            this.rtb_Data.TabIndex = 0;
            this.rtb_Data.Text = "";
            this.rtb_Data.WordWrap = false;
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Location = new System.Drawing.Point(576, 106);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 23);
            this.btn_Refresh.TabIndex = 11;
            this.btn_Refresh.Text = "Refresh List";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // dtp_Purge
            // 
            this.dtp_Purge.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Purge.Location = new System.Drawing.Point(742, 110);
            this.dtp_Purge.Name = "dtp_Purge";
            this.dtp_Purge.Size = new System.Drawing.Size(115, 20);
            this.dtp_Purge.TabIndex = 12;
            // 
            // btn_purge
            // 
            this.btn_purge.Location = new System.Drawing.Point(863, 109);
            this.btn_purge.Name = "btn_purge";
            this.btn_purge.Size = new System.Drawing.Size(110, 23);
            this.btn_purge.TabIndex = 13;
            this.btn_purge.Text = "Purge Transactions";
            this.btn_purge.UseVisualStyleBackColor = true;
            this.btn_purge.Click += new System.EventHandler(this.btn_purge_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(739, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Purge Transactions Older than";
            // 
            // cb_device
            // 
            this.cb_device.FormattingEnabled = true;
            this.cb_device.Location = new System.Drawing.Point(31, 108);
            this.cb_device.Name = "cb_device";
            this.cb_device.Size = new System.Drawing.Size(183, 21);
            this.cb_device.TabIndex = 16;
            this.cb_device.SelectedIndexChanged += new System.EventHandler(this.cb_Device_changed);
            // 
            // cb_Status
            // 
            this.cb_Status.FormattingEnabled = true;
            this.cb_Status.Location = new System.Drawing.Point(220, 108);
            this.cb_Status.Name = "cb_Status";
            this.cb_Status.Size = new System.Drawing.Size(96, 21);
            this.cb_Status.TabIndex = 17;
            this.cb_Status.SelectedIndexChanged += new System.EventHandler(this.cb_Status_changed);
            // 
            // cb_DeviceType
            // 
            this.cb_DeviceType.FormattingEnabled = true;
            this.cb_DeviceType.Location = new System.Drawing.Point(322, 108);
            this.cb_DeviceType.Name = "cb_DeviceType";
            this.cb_DeviceType.Size = new System.Drawing.Size(121, 21);
            this.cb_DeviceType.TabIndex = 18;
            this.cb_DeviceType.SelectedIndexChanged += new System.EventHandler(this.cb_DeviceType_changed);
            // 
            // cb_QueueType
            // 
            this.cb_QueueType.FormattingEnabled = true;
            this.cb_QueueType.Location = new System.Drawing.Point(449, 108);
            this.cb_QueueType.Name = "cb_QueueType";
            this.cb_QueueType.Size = new System.Drawing.Size(121, 21);
            this.cb_QueueType.TabIndex = 19;
            this.cb_QueueType.SelectedIndexChanged += new System.EventHandler(this.cb_QueueType_changed);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Device";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(217, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Status";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(319, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "Device Type";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(446, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Log Type";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 77);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(160, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "Transaction Log Display Filtering";
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(876, 40);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 25;
            this.btn_Search.Text = "Search";
            this.btn_Search.UseVisualStyleBackColor = true;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // tb_Search
            // 
            this.tb_Search.Location = new System.Drawing.Point(37, 43);
            this.tb_Search.Name = "tb_Search";
            this.tb_Search.Size = new System.Drawing.Size(833, 20);
            this.tb_Search.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(252, 75);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(103, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "Total Items in queue";
            // 
            // tb_TotalInQueue
            // 
            this.tb_TotalInQueue.Location = new System.Drawing.Point(361, 72);
            this.tb_TotalInQueue.Name = "tb_TotalInQueue";
            this.tb_TotalInQueue.Size = new System.Drawing.Size(58, 20);
            this.tb_TotalInQueue.TabIndex = 28;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(454, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "List";
            // 
            // tb_ListEntries
            // 
            this.tb_ListEntries.Location = new System.Drawing.Point(483, 72);
            this.tb_ListEntries.Name = "tb_ListEntries";
            this.tb_ListEntries.Size = new System.Drawing.Size(60, 20);
            this.tb_ListEntries.TabIndex = 30;
            this.tb_ListEntries.Leave += new System.EventHandler(this.tb_ListEntries_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(549, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(39, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "Entries";
            // 
            // btn_errors
            // 
            this.btn_errors.Location = new System.Drawing.Point(614, 72);
            this.btn_errors.Name = "btn_errors";
            this.btn_errors.Size = new System.Drawing.Size(75, 23);
            this.btn_errors.TabIndex = 32;
            this.btn_errors.Text = "HL7 Errors";
            this.btn_errors.UseVisualStyleBackColor = true;
            this.btn_errors.Visible = false;
            this.btn_errors.Click += new System.EventHandler(this.btn_errors_Click);
            // 
            // cOutputLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_errors);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tb_ListEntries);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tb_TotalInQueue);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tb_Search);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cb_QueueType);
            this.Controls.Add(this.cb_DeviceType);
            this.Controls.Add(this.cb_Status);
            this.Controls.Add(this.cb_device);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_purge);
            this.Controls.Add(this.dtp_Purge);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.gb_Detail);
            this.Controls.Add(this.fg_queue);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cOutputLog";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_queue)).EndInit();
            this.gb_Detail.ResumeLayout(false);
            this.gb_Detail.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_queue;
        private System.Windows.Forms.GroupBox gb_Detail;
        private System.Windows.Forms.RichTextBox rtb_Data;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox rtb_Exceptions;
        private System.Windows.Forms.Button btn_DeleteQue;
        private System.Windows.Forms.Button btn_Refresh;
        private System.Windows.Forms.DateTimePicker dtp_Purge;
        private System.Windows.Forms.Button btn_purge;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cb_device;
        private System.Windows.Forms.ComboBox cb_Status;
        private System.Windows.Forms.ComboBox cb_DeviceType;
        private System.Windows.Forms.ComboBox cb_QueueType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btn_Search;
        private System.Windows.Forms.TextBox tb_Search;
        private GhostViewer.gViewer gViewer1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tb_TotalInQueue;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_ListEntries;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btn_errors;
    }
}
