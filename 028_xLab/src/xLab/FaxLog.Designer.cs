namespace xLab
{
    partial class FaxLog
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
            this.fg_FaxLog = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dtp_ToTime = new System.Windows.Forms.DateTimePicker();
            this.dtp_FromTime = new System.Windows.Forms.DateTimePicker();
            this.dtp_ToDate = new System.Windows.Forms.DateTimePicker();
            this.dtp_FromDate = new System.Windows.Forms.DateTimePicker();
            this.cb_LogStatus = new System.Windows.Forms.ComboBox();
            this.cb_Phone = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.rb_Ordered = new System.Windows.Forms.RadioButton();
            this.rb_Collected = new System.Windows.Forms.RadioButton();
            this.rb_Received = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_OrderingLocation = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cb_OrderingPhysician = new System.Windows.Forms.ComboBox();
            this.rb_Started = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.fg_FaxLog)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fg_FaxLog
            // 
            this.fg_FaxLog.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_FaxLog.Location = new System.Drawing.Point(31, 151);
            this.fg_FaxLog.Name = "fg_FaxLog";
            this.fg_FaxLog.Rows.DefaultSize = 19;
            this.fg_FaxLog.Size = new System.Drawing.Size(951, 511);
            this.fg_FaxLog.TabIndex = 19;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.outputToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.deselectAllToolStripMenuItem,
            this.DeleteToolStripMenuItem1,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(332, 24);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // outputToolStripMenuItem
            // 
            this.outputToolStripMenuItem.Enabled = false;
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.outputToolStripMenuItem.Text = "Resend";
            this.outputToolStripMenuItem.Click += new System.EventHandler(this.outputToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // deselectAllToolStripMenuItem
            // 
            this.deselectAllToolStripMenuItem.Name = "deselectAllToolStripMenuItem";
            this.deselectAllToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.deselectAllToolStripMenuItem.Text = "Deselect All";
            this.deselectAllToolStripMenuItem.Click += new System.EventHandler(this.deselectAllToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem1
            // 
            this.DeleteToolStripMenuItem1.Enabled = false;
            this.DeleteToolStripMenuItem1.Name = "DeleteToolStripMenuItem1";
            this.DeleteToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.None;
            this.DeleteToolStripMenuItem1.Size = new System.Drawing.Size(52, 20);
            this.DeleteToolStripMenuItem1.Text = "Delete";
            this.DeleteToolStripMenuItem1.Click += new System.EventHandler(this.DeleteToolStripMenuItem1_Click);
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // dtp_ToTime
            // 
            this.dtp_ToTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_ToTime.Location = new System.Drawing.Point(150, 96);
            this.dtp_ToTime.Name = "dtp_ToTime";
            this.dtp_ToTime.ShowUpDown = true;
            this.dtp_ToTime.Size = new System.Drawing.Size(109, 20);
            this.dtp_ToTime.TabIndex = 35;
            this.dtp_ToTime.CloseUp += new System.EventHandler(this._ValueChanged_CloseUp);
            // 
            // dtp_FromTime
            // 
            this.dtp_FromTime.CustomFormat = "hh:mm";
            this.dtp_FromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_FromTime.Location = new System.Drawing.Point(148, 70);
            this.dtp_FromTime.Name = "dtp_FromTime";
            this.dtp_FromTime.ShowUpDown = true;
            this.dtp_FromTime.Size = new System.Drawing.Size(109, 20);
            this.dtp_FromTime.TabIndex = 34;
            this.dtp_FromTime.CloseUp += new System.EventHandler(this._ValueChanged_CloseUp);
            // 
            // dtp_ToDate
            // 
            this.dtp_ToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_ToDate.Location = new System.Drawing.Point(34, 97);
            this.dtp_ToDate.Name = "dtp_ToDate";
            this.dtp_ToDate.Size = new System.Drawing.Size(110, 20);
            this.dtp_ToDate.TabIndex = 33;
            this.dtp_ToDate.CloseUp += new System.EventHandler(this._ValueChanged_CloseUp);
            // 
            // dtp_FromDate
            // 
            this.dtp_FromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_FromDate.Location = new System.Drawing.Point(34, 70);
            this.dtp_FromDate.Name = "dtp_FromDate";
            this.dtp_FromDate.Size = new System.Drawing.Size(108, 20);
            this.dtp_FromDate.TabIndex = 32;
            this.dtp_FromDate.CloseUp += new System.EventHandler(this._ValueChanged_CloseUp);
            // 
            // cb_LogStatus
            // 
            this.cb_LogStatus.FormattingEnabled = true;
            this.cb_LogStatus.Items.AddRange(new object[] {
            "All",
            "New",
            "Queued",
            "Sent",
            "Failed"});
            this.cb_LogStatus.Location = new System.Drawing.Point(725, 49);
            this.cb_LogStatus.Name = "cb_LogStatus";
            this.cb_LogStatus.Size = new System.Drawing.Size(121, 21);
            this.cb_LogStatus.TabIndex = 36;
            this.cb_LogStatus.SelectedIndexChanged += new System.EventHandler(this._ValueChanged);
            // 
            // cb_Phone
            // 
            this.cb_Phone.FormattingEnabled = true;
            this.cb_Phone.Location = new System.Drawing.Point(513, 49);
            this.cb_Phone.Name = "cb_Phone";
            this.cb_Phone.Size = new System.Drawing.Size(121, 21);
            this.cb_Phone.TabIndex = 37;
            this.cb_Phone.SelectedIndexChanged += new System.EventHandler(this.cb_Phone_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(662, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 38;
            this.label1.Text = "Fax Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(450, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "Filter By Phone Number";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 40;
            this.label3.Text = "Start Date Time:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(147, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 41;
            this.label4.Text = "End Date Time";
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Location = new System.Drawing.Point(897, 93);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 23);
            this.btn_Refresh.TabIndex = 42;
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // rb_Ordered
            // 
            this.rb_Ordered.AutoSize = true;
            this.rb_Ordered.Location = new System.Drawing.Point(287, 96);
            this.rb_Ordered.Name = "rb_Ordered";
            this.rb_Ordered.Size = new System.Drawing.Size(63, 17);
            this.rb_Ordered.TabIndex = 66;
            this.rb_Ordered.TabStop = true;
            this.rb_Ordered.Text = "Ordered";
            this.rb_Ordered.UseVisualStyleBackColor = true;
            this.rb_Ordered.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Collected
            // 
            this.rb_Collected.AutoSize = true;
            this.rb_Collected.Location = new System.Drawing.Point(287, 73);
            this.rb_Collected.Name = "rb_Collected";
            this.rb_Collected.Size = new System.Drawing.Size(69, 17);
            this.rb_Collected.TabIndex = 65;
            this.rb_Collected.TabStop = true;
            this.rb_Collected.Text = "Collected";
            this.rb_Collected.UseVisualStyleBackColor = true;
            this.rb_Collected.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rb_Received
            // 
            this.rb_Received.AutoSize = true;
            this.rb_Received.Checked = true;
            this.rb_Received.Location = new System.Drawing.Point(287, 50);
            this.rb_Received.Name = "rb_Received";
            this.rb_Received.Size = new System.Drawing.Size(71, 17);
            this.rb_Received.TabIndex = 64;
            this.rb_Received.TabStop = true;
            this.rb_Received.Text = "Received";
            this.rb_Received.UseVisualStyleBackColor = true;
            this.rb_Received.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(284, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 13);
            this.label5.TabIndex = 67;
            this.label5.Text = "DateTime of:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(469, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(38, 13);
            this.label6.TabIndex = 68;
            this.label6.Text = "Phone";
            // 
            // cb_OrderingLocation
            // 
            this.cb_OrderingLocation.FormattingEnabled = true;
            this.cb_OrderingLocation.Location = new System.Drawing.Point(513, 103);
            this.cb_OrderingLocation.Name = "cb_OrderingLocation";
            this.cb_OrderingLocation.Size = new System.Drawing.Size(247, 21);
            this.cb_OrderingLocation.TabIndex = 72;
            this.cb_OrderingLocation.SelectedIndexChanged += new System.EventHandler(this.cb_OrderingLocation_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(416, 105);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(91, 13);
            this.label7.TabIndex = 71;
            this.label7.Text = "Ordering Location";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(412, 79);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(95, 13);
            this.label8.TabIndex = 70;
            this.label8.Text = "Ordering Physician";
            // 
            // cb_OrderingPhysician
            // 
            this.cb_OrderingPhysician.FormattingEnabled = true;
            this.cb_OrderingPhysician.Location = new System.Drawing.Point(513, 76);
            this.cb_OrderingPhysician.Name = "cb_OrderingPhysician";
            this.cb_OrderingPhysician.Size = new System.Drawing.Size(247, 21);
            this.cb_OrderingPhysician.TabIndex = 69;
            this.cb_OrderingPhysician.SelectedIndexChanged += new System.EventHandler(this.cb_OrderingPhysician_SelectedIndexChanged);
            // 
            // rb_Started
            // 
            this.rb_Started.AutoSize = true;
            this.rb_Started.Location = new System.Drawing.Point(287, 119);
            this.rb_Started.Name = "rb_Started";
            this.rb_Started.Size = new System.Drawing.Size(59, 17);
            this.rb_Started.TabIndex = 73;
            this.rb_Started.TabStop = true;
            this.rb_Started.Text = "Started";
            this.rb_Started.UseVisualStyleBackColor = true;
            // 
            // FaxLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rb_Started);
            this.Controls.Add(this.cb_OrderingLocation);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cb_OrderingPhysician);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.rb_Ordered);
            this.Controls.Add(this.rb_Collected);
            this.Controls.Add(this.rb_Received);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_Phone);
            this.Controls.Add(this.cb_LogStatus);
            this.Controls.Add(this.dtp_ToTime);
            this.Controls.Add(this.dtp_FromTime);
            this.Controls.Add(this.dtp_ToDate);
            this.Controls.Add(this.dtp_FromDate);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.fg_FaxLog);
            this.Name = "FaxLog";
            this.Size = new System.Drawing.Size(1008, 671);
            ((System.ComponentModel.ISupportInitialize)(this.fg_FaxLog)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid fg_FaxLog;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deselectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem1;
        private System.Windows.Forms.DateTimePicker dtp_ToTime;
        private System.Windows.Forms.DateTimePicker dtp_FromTime;
        private System.Windows.Forms.DateTimePicker dtp_ToDate;
        private System.Windows.Forms.DateTimePicker dtp_FromDate;
        private System.Windows.Forms.ComboBox cb_LogStatus;
        private System.Windows.Forms.ComboBox cb_Phone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_Refresh;
        private System.Windows.Forms.RadioButton rb_Ordered;
        private System.Windows.Forms.RadioButton rb_Collected;
        private System.Windows.Forms.RadioButton rb_Received;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cb_OrderingLocation;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cb_OrderingPhysician;
        private System.Windows.Forms.RadioButton rb_Started;
    }
}
