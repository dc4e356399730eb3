namespace xLab
{
  partial class MicroWorklist
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.fg_ContainerList = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.gb_Details = new System.Windows.Forms.GroupBox();
      this.Tab_Control = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
      this.Tab_Media = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
      this.Tab_Isolates = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
      this.Tab_Smears = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
      this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
      ((System.ComponentModel.ISupportInitialize)(this.fg_ContainerList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).BeginInit();
      this.Tab_Control.SuspendLayout();
      this.Tab_Media.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
      this.SuspendLayout();
      // 
      // fg_ContainerList
      // 
      this.fg_ContainerList.ColumnInfo = "10,1,0,0,0,95,Columns:1{Caption:\"Container ID\";}\t2{Caption:\"Culture\";}\t3{Caption:\"Accession\";}\t4{Caption:\"Collected DT\";}\t5{Caption:\"Patient\";}\t6{Caption:\"Next Media Read\";}\t";
      this.fg_ContainerList.Location = new System.Drawing.Point(806, 617);
      this.fg_ContainerList.Name = "fg_ContainerList";
      this.fg_ContainerList.Rows.DefaultSize = 19;
      this.fg_ContainerList.Size = new System.Drawing.Size(162, 71);
      this.fg_ContainerList.TabIndex = 0;
      // 
      // gb_Details
      // 
      this.gb_Details.Location = new System.Drawing.Point(21, 66);
      this.gb_Details.Name = "gb_Details";
      this.gb_Details.Size = new System.Drawing.Size(981, 43);
      this.gb_Details.TabIndex = 1;
      this.gb_Details.TabStop = false;
      this.gb_Details.Text = "Details";
      // 
      // Tab_Control
      // 
      this.Tab_Control.BeforeTouchSize = new System.Drawing.Size(974, 457);
      this.Tab_Control.Controls.Add(this.Tab_Media);
      this.Tab_Control.Controls.Add(this.Tab_Isolates);
      this.Tab_Control.Controls.Add(this.Tab_Smears);
      this.Tab_Control.Location = new System.Drawing.Point(28, 139);
      this.Tab_Control.Name = "Tab_Control";
      this.Tab_Control.Size = new System.Drawing.Size(974, 457);
      this.Tab_Control.TabIndex = 2;
      // 
      // Tab_Media
      // 
      this.Tab_Media.Controls.Add(this.c1FlexGrid1);
      this.Tab_Media.Image = null;
      this.Tab_Media.ImageSize = new System.Drawing.Size(16, 16);
      this.Tab_Media.Location = new System.Drawing.Point(1, 25);
      this.Tab_Media.Name = "Tab_Media";
      this.Tab_Media.ShowCloseButton = true;
      this.Tab_Media.Size = new System.Drawing.Size(971, 430);
      this.Tab_Media.TabIndex = 1;
      this.Tab_Media.Text = "Media";
      this.Tab_Media.ThemesEnabled = false;
      // 
      // Tab_Isolates
      // 
      this.Tab_Isolates.Image = null;
      this.Tab_Isolates.ImageSize = new System.Drawing.Size(16, 16);
      this.Tab_Isolates.Location = new System.Drawing.Point(1, 25);
      this.Tab_Isolates.Name = "Tab_Isolates";
      this.Tab_Isolates.ShowCloseButton = true;
      this.Tab_Isolates.Size = new System.Drawing.Size(971, 430);
      this.Tab_Isolates.TabIndex = 2;
      this.Tab_Isolates.Text = "Isolates";
      this.Tab_Isolates.ThemesEnabled = false;
      // 
      // Tab_Smears
      // 
      this.Tab_Smears.Image = null;
      this.Tab_Smears.ImageSize = new System.Drawing.Size(16, 16);
      this.Tab_Smears.Location = new System.Drawing.Point(1, 25);
      this.Tab_Smears.Name = "Tab_Smears";
      this.Tab_Smears.ShowCloseButton = true;
      this.Tab_Smears.Size = new System.Drawing.Size(971, 430);
      this.Tab_Smears.TabIndex = 3;
      this.Tab_Smears.Text = "Smears";
      this.Tab_Smears.ThemesEnabled = false;
      // 
      // c1FlexGrid1
      // 
      this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Caption:\"Media\";}\t2{Caption:\"By\";}\t3{Caption:\"On\";}\t4{Caption:\"Next Read\";}\t";
      this.c1FlexGrid1.Location = new System.Drawing.Point(14, 3);
      this.c1FlexGrid1.Name = "c1FlexGrid1";
      this.c1FlexGrid1.Rows.DefaultSize = 19;
      this.c1FlexGrid1.Size = new System.Drawing.Size(622, 97);
      this.c1FlexGrid1.TabIndex = 0;
      // 
      // MicroWorklist
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.Tab_Control);
      this.Controls.Add(this.gb_Details);
      this.Controls.Add(this.fg_ContainerList);
      this.Name = "MicroWorklist";
      this.Size = new System.Drawing.Size(1024, 710);
      ((System.ComponentModel.ISupportInitialize)(this.fg_ContainerList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Tab_Control)).EndInit();
      this.Tab_Control.ResumeLayout(false);
      this.Tab_Media.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
      this.ResumeLayout(false);
    }

    private C1.Win.C1FlexGrid.C1FlexGrid fg_ContainerList;
    private System.Windows.Forms.GroupBox gb_Details;
    private Syncfusion.Windows.Forms.Tools.TabControlAdv Tab_Control;
    private Syncfusion.Windows.Forms.Tools.TabPageAdv Tab_Media;
    private Syncfusion.Windows.Forms.Tools.TabPageAdv Tab_Isolates;
    private Syncfusion.Windows.Forms.Tools.TabPageAdv Tab_Smears;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
  }
}
