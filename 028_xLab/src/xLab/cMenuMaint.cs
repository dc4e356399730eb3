/*
 * Shows the mainmenu table as an editable tree so a super user can change each item's order value
 * and save only the orders that changed. InitControl checks the user, then ResetDataInTreeView
 * builds the columns and binds them to the data that Initialize and GetData load. GetData stores
 * the loaded table in m_dt and m_ds, and both button handlers work on those fields. Refresh
 * re-sorts the edited rows, and Save compares each row with its stored menu record.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using System.Drawing;
using System.Data;
using C1.Win.TreeView;
using System.Collections.Generic;
using MySqlClient;
using xLab.Common;
using prineTia.Framework;
using System.Data.SqlClient;

namespace xLab {

	public class cMenuMaint : UserControl, IControlInit {
		
		DataSet m_ds = new DataSet();
		DataTable m_dt = new DataTable();
		
		List<C1TreeColumn> m_columns = new List<C1.Win.TreeView.C1TreeColumn>();
		private bool mDirty = false;
		DataSet dsMenu = new DataSet();

		private System.ComponentModel.IContainer components = null;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem clearToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private C1TreeView tv_Menu;
		private Label label1;
		private Button btn_Refresh;
        
		public cMenuMaint() {
			InitializeComponent();
		}

		public void InitControl() {
			MenuColors.SetScreenToolStrip(menuStrip1);
			this.BackColor = System.Drawing.Color.Transparent;

		    // Returning here leaves m_ds with no tables and m_dt with no rows, so Save and Refresh
		    // both exit at their first check.
		    if (!UserModel.IsSuperUser(QSCommonEnv.mUID))
		    {
		        MessageBox.Show("You must be a System Administrator to set Menu Order");
		        return;
		    }


			ResetDataInTreeView();

			mDirty = false;
		}
		private void ResetDataInTreeView() {
						
			tv_Menu.Columns.Clear();
			tv_Menu.DataSource = null;
						
			tv_Menu.DataMember = "MainMenu";

			var column = new C1TreeColumn();
			column.DisplayFieldName = "m_id\\m_id\\m_id"; 
			column.HeaderText = "m_id";
			column.Visible = false;
			tv_Menu.Columns.Add(column);

			column = new C1TreeColumn();
			column.DisplayFieldName = "m_Text\\m_Text\\m_Text";
			column.HeaderText = "Menu Item";
			column.Width = 400;
			tv_Menu.Columns.Add(column);

			column = new C1TreeColumn();
			column.DisplayFieldName = "m_Tag\\m_Tag\\m_Tag";
			column.HeaderText = "Order";
			column.Styles.HorizontalAlign = HorizontalAlignment.Center;
			tv_Menu.Columns.Add(column);
			// The key and parent key fields make the tree self-referencing: a row whose m_Parent
			// equals another row's m_id is shown beneath that row.
			tv_Menu.KeyField = "m_id";
			tv_Menu.ParentKeyField = "m_Parent";
			tv_Menu.DataSource = Initialize();

		}

		public System.Windows.Forms.BindingSource Initialize()
		{
			var bs = new System.Windows.Forms.BindingSource();
			bs.DataSource = GetData();
			bs.DataMember = "MainMenu";
			return bs;
		}

		private DataSet GetData()
		{
			var ds = new DataSet();
			try
			{
				using (MySqlClientProxy msProxy = new MySqlClientProxy())
				{
					string filter = @"
SELECT * 
FROM mainmenu
ORDER BY m_Parent, m_Tag
";

					// These fields are replaced with the fresh result so the tree edits and the
					// Save and Refresh handlers share one table. If the query throws, an empty
					// DataSet is bound and these fields keep their old values.
					m_dt = msProxy.DtQuery(filter);
					

					m_ds = new DataSet();

					m_dt.TableName = "MainMenu";
					m_ds.Tables.Add(m_dt);

					return m_ds;
				}
			}
			catch (Exception)
			{
				return ds;
			}
		}

		public bool isDirty()
		{
			return false;
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
            var upMenu = new List<MenuDto>();

			if (m_ds.Tables.Count == 0)
				return;

			foreach (DataRow dr in m_ds.Tables[0].Rows)
			{
				// Only rows whose edited order differs from the stored record are collected. For
				// example, a stored order of 3 edited to 5 is updated to 5, while unchanged rows
				// are skipped.
				var menu = MenuModel.FromId(dr.ToInt("m_id", true));
                if(menu.m_Tag != dr.ToInt("m_Tag", true))
				{
					menu.m_Tag = dr.ToInt("m_Tag", true);
                    upMenu.Add(menu);
				}
            }

			if(upMenu.Count > 0)
				MenuModel.Update(upMenu);
		}

		private void btn_Refresh_Click(object sender, EventArgs e)
		{
			if (m_dt.Rows.Count == 0)
				return;
			// CopyToDataTable builds a new table, so the name and m_ds must be set again for Save
			// to read the re-sorted rows.
			m_dt = m_dt.AsEnumerable().OrderBy(r => r.Field<int>("m_Parent")).ThenBy(r => r.Field<int>("m_Tag")).CopyToDataTable();
            m_dt.TableName = "MainMenu";
			m_ds.Tables.Clear();
			m_ds.Tables.Add(m_dt);

			var bs = new System.Windows.Forms.BindingSource();
			bs.DataSource = m_ds;
			bs.DataMember = "MainMenu";
			// Clearing the source first makes the tree rebuild its nodes in the new order.
			tv_Menu.DataSource = null;
			tv_Menu.DataSource = bs;
            tv_Menu.Refresh();
        }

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
			C1TreeColumn column1 = new C1TreeColumn();
			this.menuStrip1 = new MenuStrip();
			this.saveToolStripMenuItem = new ToolStripMenuItem();
			this.clearToolStripMenuItem = new ToolStripMenuItem();
			this.helpToolStripMenuItem = new ToolStripMenuItem();
			this.tv_Menu = new C1TreeView();
			this.label1 = new Label();
			this.btn_Refresh = new Button();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tv_Menu)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Dock = DockStyle.None;
			this.menuStrip1.GripStyle = ToolStripGripStyle.Visible;
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.saveToolStripMenuItem,
				this.clearToolStripMenuItem,
				this.helpToolStripMenuItem});
			this.menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(226, 24);
			this.menuStrip1.TabIndex = 66;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = Keys.F10;
			this.saveToolStripMenuItem.Size = new Size(72, 20);
			this.saveToolStripMenuItem.Text = "Save (F10)";
			this.saveToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
			this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// clearToolStripMenuItem
			// 
			this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
			this.clearToolStripMenuItem.ShortcutKeys = Keys.F11;
			this.clearToolStripMenuItem.Size = new Size(75, 20);
			this.clearToolStripMenuItem.Text = "Clear (F11)";
			this.clearToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.ShortcutKeys = Keys.F1;
			this.helpToolStripMenuItem.Size = new Size(67, 20);
			this.helpToolStripMenuItem.Text = "Help (F1)";
			// 
			// tv_Menu
			// 
			this.tv_Menu.AllowEditing = true;
			this.tv_Menu.AutoSizeElement = C1.Framework.AutoSizeElement.Both;
			column1.DisplayFieldName = null;
			column1.HeaderText = "Column1";
			column1.Name = "Column1";
			this.tv_Menu.Columns.Add(column1);
			this.tv_Menu.DataMember = null;
			this.tv_Menu.KeyField = null;
			this.tv_Menu.Location = new Point(26, 84);
			this.tv_Menu.Name = "tv_Menu";
			this.tv_Menu.ParentKeyField = null;
			this.tv_Menu.Size = new Size(635, 623);
			this.tv_Menu.TabIndex = 69;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = Color.FromArgb(255, 128, 0);
			this.label1.Location = new Point(31, 50);
			this.label1.Name = "label1";
			this.label1.Size = new Size(127, 17);
			this.label1.TabIndex = 70;
			this.label1.Text = "Edit Menu Order";
			// 
			// btn_Refresh
			// 
			this.btn_Refresh.Location = new Point(694, 96);
			this.btn_Refresh.Name = "btn_Refresh";
			this.btn_Refresh.Size = new Size(75, 23);
			this.btn_Refresh.TabIndex = 71;
			this.btn_Refresh.Text = "Refresh";
			this.btn_Refresh.UseVisualStyleBackColor = true;
			this.btn_Refresh.Click += new EventHandler(this.btn_Refresh_Click);
			// 
			// cMenuMaint
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btn_Refresh);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tv_Menu);
			this.Controls.Add(this.menuStrip1);
			this.Name = "cMenuMaint";
			this.Size = new Size(1024, 720);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tv_Menu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
