namespace xLab
{
    partial class xMainMenu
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
            this.ts_MainMenu = new System.Windows.Forms.MenuStrip();
            this.patientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orderEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inquiryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dailyLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testTallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.worklistsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_MainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ts_MainMenu
            // 
            this.ts_MainMenu.BackColor = System.Drawing.Color.Transparent;
            this.ts_MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.patientsToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.worklistsToolStripMenuItem,
            this.qAToolStripMenuItem,
            this.utilitiesToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.logOutToolStripMenuItem});
            this.ts_MainMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ts_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.ts_MainMenu.Name = "ts_MainMenu";
            this.ts_MainMenu.Size = new System.Drawing.Size(530, 24);
            this.ts_MainMenu.TabIndex = 1;
            this.ts_MainMenu.Text = "menuStrip1";
            // 
            // patientsToolStripMenuItem
            // 
            this.patientsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.orderEntryToolStripMenuItem,
            this.inquiryToolStripMenuItem,
            this.resultEditToolStripMenuItem});
            this.patientsToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.patientsToolStripMenuItem.Name = "patientsToolStripMenuItem";
            this.patientsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.patientsToolStripMenuItem.Text = "Patients";
            // 
            // orderEntryToolStripMenuItem
            // 
            this.orderEntryToolStripMenuItem.Name = "orderEntryToolStripMenuItem";
            this.orderEntryToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.orderEntryToolStripMenuItem.Text = "Order Entry";
            // 
            // inquiryToolStripMenuItem
            // 
            this.inquiryToolStripMenuItem.Name = "inquiryToolStripMenuItem";
            this.inquiryToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.inquiryToolStripMenuItem.Text = "Inquiry";
            // 
            // resultEditToolStripMenuItem
            // 
            this.resultEditToolStripMenuItem.Name = "resultEditToolStripMenuItem";
            this.resultEditToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.resultEditToolStripMenuItem.Text = "Result Edit";
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dailyLogToolStripMenuItem,
            this.testTallyToolStripMenuItem});
            this.reportsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // dailyLogToolStripMenuItem
            // 
            this.dailyLogToolStripMenuItem.Name = "dailyLogToolStripMenuItem";
            this.dailyLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dailyLogToolStripMenuItem.Text = "Daily Log";
            // 
            // testTallyToolStripMenuItem
            // 
            this.testTallyToolStripMenuItem.Name = "testTallyToolStripMenuItem";
            this.testTallyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.testTallyToolStripMenuItem.Text = "Test Tally";
            // 
            // worklistsToolStripMenuItem
            // 
            this.worklistsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.worklistsToolStripMenuItem.Name = "worklistsToolStripMenuItem";
            this.worklistsToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.worklistsToolStripMenuItem.Text = "Worklists";
            // 
            // qAToolStripMenuItem
            // 
            this.qAToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.qAToolStripMenuItem.Name = "qAToolStripMenuItem";
            this.qAToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.qAToolStripMenuItem.Text = "Q.A";
            // 
            // utilitiesToolStripMenuItem
            // 
            this.utilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemParametersToolStripMenuItem,
            this.deviceSetupToolStripMenuItem,
            this.maintenanceToolStripMenuItem,
            this.errorLogToolStripMenuItem});
            this.utilitiesToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.utilitiesToolStripMenuItem.Name = "utilitiesToolStripMenuItem";
            this.utilitiesToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.utilitiesToolStripMenuItem.Text = "Utilities";
            // 
            // systemParametersToolStripMenuItem
            // 
            this.systemParametersToolStripMenuItem.Name = "systemParametersToolStripMenuItem";
            this.systemParametersToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.systemParametersToolStripMenuItem.Text = "System Parameters";
            // 
            // deviceSetupToolStripMenuItem
            // 
            this.deviceSetupToolStripMenuItem.Name = "deviceSetupToolStripMenuItem";
            this.deviceSetupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.deviceSetupToolStripMenuItem.Text = "Device Setup";
            // 
            // maintenanceToolStripMenuItem
            // 
            this.maintenanceToolStripMenuItem.Name = "maintenanceToolStripMenuItem";
            this.maintenanceToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.maintenanceToolStripMenuItem.Text = "Maintenance";
            // 
            // errorLogToolStripMenuItem
            // 
            this.errorLogToolStripMenuItem.Name = "errorLogToolStripMenuItem";
            this.errorLogToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.errorLogToolStripMenuItem.Text = "Error Log";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userManualToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.registrationToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // userManualToolStripMenuItem
            // 
            this.userManualToolStripMenuItem.Name = "userManualToolStripMenuItem";
            this.userManualToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.userManualToolStripMenuItem.Text = "User Manual";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.registrationToolStripMenuItem.Text = "Registration";
            // 
            // logOutToolStripMenuItem
            // 
            this.logOutToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.logOutToolStripMenuItem.Name = "logOutToolStripMenuItem";
            this.logOutToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.logOutToolStripMenuItem.Text = "Log Out";
            // 
            // xMainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ts_MainMenu);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(800, 23);
            this.Name = "xMainMenu";
            this.Size = new System.Drawing.Size(530, 23);
            this.ts_MainMenu.ResumeLayout(false);
            this.ts_MainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MenuStrip ts_MainMenu;
        private System.Windows.Forms.ToolStripMenuItem patientsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orderEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inquiryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resultEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dailyLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testTallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem worklistsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maintenanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logOutToolStripMenuItem;



    }
}
