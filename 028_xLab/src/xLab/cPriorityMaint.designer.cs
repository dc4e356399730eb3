namespace xLab
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using CommonLib;

    public partial class cPriorityMaint : UserControl, IControlInit
    {
        private IContainer components =
            null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Priorities = new System.Windows.Forms.GroupBox();
            this.gb_Priority = new System.Windows.Forms.GroupBox();
            this.fg_Priorities = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.tb_Desc = new System.Windows.Forms.TextBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_AddNew = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.gb_Priorities.SuspendLayout();
            this.gb_Priority.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Priorities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            base.SuspendLayout();
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.saveToolStripMenuItem, this.clearToolStripMenuItem, this.helpF1ToolStripMenuItem });
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(217, 24);
            this.menuStrip1.TabIndex = 0x30;
            this.menuStrip1.Text = "menuStrip1";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(0x45, 20);
            this.saveToolStripMenuItem.Text = "Save(F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(0x48, 20);
            this.clearToolStripMenuItem.Text = "Clear(F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(0x40, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            this.gb_Priorities.Controls.Add(this.btn_AddNew);
            this.gb_Priorities.Controls.Add(this.fg_Priorities);
            this.gb_Priorities.Location = new System.Drawing.Point(0x26, 0x66);
            this.gb_Priorities.Name = "gb_Priorities";
            this.gb_Priorities.Size = new System.Drawing.Size(0x14e, 0x1b1);
            this.gb_Priorities.TabIndex = 0x31;
            this.gb_Priorities.TabStop = false;
            this.gb_Priorities.Text = "Priorities";
            this.gb_Priority.Controls.Add(this.btn_Cancel);
            this.gb_Priority.Controls.Add(this.btn_Save);
            this.gb_Priority.Controls.Add(this.tb_Desc);
            this.gb_Priority.Controls.Add(this.tb_Code);
            this.gb_Priority.Controls.Add(this.label2);
            this.gb_Priority.Controls.Add(this.label1);
            this.gb_Priority.Location = new System.Drawing.Point(0x236, 0x9b);
            this.gb_Priority.Name = "gb_Priority";
            this.gb_Priority.Size = new System.Drawing.Size(0x12b, 0x9f);
            this.gb_Priority.TabIndex = 50;
            this.gb_Priority.TabStop = false;
            this.gb_Priority.Text = "Editing";
            this.fg_Priorities.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Priorities.Location = new System.Drawing.Point(0x26, 50);
            this.fg_Priorities.Name = "fg_Priorities";
            this.fg_Priorities.Rows.DefaultSize = 0x13;
            this.fg_Priorities.Size = new System.Drawing.Size(0xf0, 0x127);
            this.fg_Priorities.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0x22, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x23, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Code:";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 0x37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x3f, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Description:";
            this.tb_Code.Location = new System.Drawing.Point(0x4b, 0x1b);
            this.tb_Code.MaxLength = 3;
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(0x3b, 20);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_TextChanged);
            this.tb_Desc.Location = new System.Drawing.Point(0x4b, 0x35);
            this.tb_Desc.MaxLength = 30;
            this.tb_Desc.Name = "tb_Desc";
            this.tb_Desc.Size = new System.Drawing.Size(199, 20);
            this.tb_Desc.TabIndex = 3;
            this.tb_Desc.TextChanged += new System.EventHandler(this.tb_TextChanged);
            this.btn_Save.Location = new System.Drawing.Point(0xc7, 0x69);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btn_Save.TabIndex = 4;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            this.btn_AddNew.Location = new System.Drawing.Point(0x26, 0x177);
            this.btn_AddNew.Name = "btn_AddNew";
            this.btn_AddNew.Size = new System.Drawing.Size(0x7d, 0x17);
            this.btn_AddNew.TabIndex = 0x33;
            this.btn_AddNew.Text = "Add new priority";
            this.btn_AddNew.UseVisualStyleBackColor = true;
            this.btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(0xff, 0x66, 0);
            this.label3.Location = new System.Drawing.Point(0x2b, 0x36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x7f, 0x11);
            this.label3.TabIndex = 0x33;
            this.label3.Text = "Order Priorities";
            this.btn_Cancel.Location = new System.Drawing.Point(9, 0x69);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            this.err.ContainerControl = this;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.label3);
            base.Controls.Add(this.gb_Priority);
            base.Controls.Add(this.gb_Priorities);
            base.Controls.Add(this.menuStrip1);
            base.Name = "cPriorityMaint";
            base.Size = new System.Drawing.Size(0x400, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Priorities.ResumeLayout(false);
            this.gb_Priority.ResumeLayout(false);
            this.gb_Priority.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Priorities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Priorities;
        private System.Windows.Forms.Button btn_AddNew;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Priorities;
        private System.Windows.Forms.GroupBox gb_Priority;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.TextBox tb_Desc;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ErrorProvider err;
    }
}
