/*
 * Lets users keep named SQL SELECT queries and run them. InitControl loads the saved list into
 * fg_Queries and shows the Create/Edit tab only to super users. Clicking a row, or Add New Query,
 * opens the editor. Verify checks the SQL, and only a pass enables Save; any later edit disables
 * it again. Save writes by the query's Status and reloads the list, while the Output tab runs the
 * chosen query into fg_QueryResults for printing or export. Handlers share m_CurrentQuery, the
 * query being edited or run.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

using CommonLib;
using prineTia.Framework;
using xWidgets;
using xLab.Enums;
using xLab.Common.Models;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// A tabbed screen: Create/Edit maintains stored queries, and Output runs one and sends its
    /// rows to print, Excel or CSV.
    /// </summary>
    public class cCustomQuery : UserControl, IControlInit
    {
        public cCustomQuery()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A snapshot of saved queries, used only for the duplicate-name check in
        /// tb_QueryName_Leave. It is refreshed in InitControl and after each save.
        /// </summary>
        private List<CustomQueryDto> m_QueryList = new List<CustomQueryDto>();
        /// <summary>
        /// Set by a grid click, Add New Query or an Output selection. Its Status picks the branch
        /// taken in btn_SaveQuery_Click.
        /// </summary>
        private CustomQueryDto m_CurrentQuery;

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = Color.Transparent;
            try
            {
                // InitializeComponent gives this box 133 by 31; here it gets its working 753 by
                // 472 size at 216,48 and stays hidden until a query is opened.
                this.gb_CreateAddQuery.Location = new Point(216, 48);
                this.gb_CreateAddQuery.Size = new Size(753, 472);
                this.gb_CreateAddQuery.Visible = false;
                this.gb_TestQuery.Visible = false;
                m_QueryList = CustomQueryModel.ReadAll();
                this.PopulateFgEdit();
                if (UserModel.IsSuperUser(QSCommonEnv.mUID))
                {
                    // The Contains check keeps a second InitControl call from adding the page
                    // twice.
                    if (!Tab_Control.Contains(tab_CreateEdit))
                    {
                        Tab_Control.TabPages.Add(tab_CreateEdit);
                    }
                }
                else
                {
                    Tab_Control.TabPages.Remove(tab_CreateEdit);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Always false, so the host never sees unsaved editor changes.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        /// <summary>
        /// Reads idx, qname and qquery into a table named "Queries" and binds the grid through a
        /// DataViewManager. Column 0 comes before the data, so columns 1 and 3 are Idx and Query
        /// and only Name stays visible.
        /// </summary>
        private void PopulateFgEdit()
        {
            var dttable = GenericQueryModel.DtQuery(@"
SELECT
    `idx` AS 'Idx',`qname` AS 'Name' ,`qquery` AS 'Query'
FROM
    `queries`
");
            // Removing the handler first means each repopulation ends with exactly one
            // subscription, however often this runs.
            this.fg_Queries.MouseUp -= this.Fg_Queries_MouseUp;
            DataSet abc = new DataSet();
            dttable.TableName = "Queries";
            abc.Tables.Add(dttable);
            DataViewManager v = new DataViewManager(abc);
            fg_Queries.SetDataBinding(v, "Queries");
            fg_Queries.Cols[1].Visible = false;
            fg_Queries.Cols[3].Visible = false;
            fg_Queries.AutoSizeCols();
            this.fg_Queries.MouseUp += this.Fg_Queries_MouseUp;
        }

        private void Fg_Queries_MouseUp(object sender, MouseEventArgs e)
        {
            // Row 0 is the header, and MouseRow is negative off the rows, so r < 1 ignores both.
            int r = fg_Queries.MouseRow;

            if (r < 1)
            {
                return;
            }
            // Column 2 holds Name, and the full query is re-read by that name rather than taken
            // from the grid.
            m_CurrentQuery = CustomQueryModel.ReadByName(
                    this.fg_Queries.Rows[r][2].OtoString());
            tb_QueryName.Text = m_CurrentQuery.qName;
            rtb_SqlQuery.Clear();
            // Assigning Text raises rtb_SqlQuery_TextChanged, which marks a loaded query Modified
            // unless its Status is New.
            rtb_SqlQuery.Text = m_CurrentQuery.qquery;
            // The name is locked for an existing query, so saving it changes only the SQL.
            tb_QueryName.Enabled = false;
            rtb_SqlQuery.Focus();
            lbl_QueryValidation.Visible = false;
            err.SetError(rtb_SqlQuery, "");
            this.gb_CreateAddQuery.Visible = true;
            rtb_SqlQuery.Focus();
            // Save stays off until Verify passes on the text now shown.
            btn_SaveQuery.Enabled = false;
        }

        private void btn_VerifySql_Click(object sender, EventArgs e)
        {
            err.SetError(rtb_SqlQuery, "");
            lbl_QueryValidation.Visible = false;
            string testQuery = rtb_SqlQuery.Text;
            // Only leading spaces are trimmed: "  select x" passes the prefix test (case is
            // ignored), but text starting with a newline or tab fails.
            testQuery = testQuery.TrimStart(' ');
            if (!testQuery.StartsWith(
                    "SELECT", StringComparison.InvariantCultureIgnoreCase))
            {
                err.SetError(
                    rtb_SqlQuery, "All queries must begin with SELECT");
                return;
            }
            try
            {
                // CheckQuery errors and thrown exceptions are reported the same way, and both
                // return before Save is enabled.
                QueryResponse test = GenericQueryModel.CheckQuery(testQuery);
                if (test.HasError)
                {
                    err.SetError(rtb_SqlQuery,
                        "You have an error in your Query:\r\n" + test.Error);
                    lbl_QueryValidation.Text = "You have an error in your Query";
                    lbl_QueryValidation.Visible = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                err.SetError(rtb_SqlQuery,
                    "You have an error in your Query:\r\n" + ex.Message);
                lbl_QueryValidation.Text = "You have an error in your Query";
                lbl_QueryValidation.Visible = true;
                return;
            }
            lbl_QueryValidation.Text = "Query was successfully validated";
            lbl_QueryValidation.Visible = true;
            btn_SaveQuery.Enabled = true;
        }

        private void btn_AddNewQuery_Click(object sender, EventArgs e)
        {
            // Save treats this as an insert only when its Status is eStatus.New.
            m_CurrentQuery = new CustomQueryDto();
            tb_QueryName.Text = string.Empty;
            tb_QueryName.Enabled = true;
            rtb_SqlQuery.Clear();
            this.gb_CreateAddQuery.Visible = true;
            tb_QueryName.Focus();
            btn_SaveQuery.Enabled = false;
        }

        private void tb_QueryName_Leave(object sender, EventArgs e)
        {
            // A case-insensitive match against the cached list: "Sales" collides with a stored
            // "SALES". The error it sets is what the New branch of Save tests.
            CustomQueryDto found = m_QueryList.Find(
                delegate(CustomQueryDto q)
                {
                    return (q.qName.ToUpper() == tb_QueryName.Text.ToUpper());
                });
            if (found != null)
            {
                err.SetError(tb_QueryName,
                    "This Query name already exists.  Try a different Name");
            }
        }

        private void tb_QueryName_TextChanged(object sender, EventArgs e)
        {
            // Any typing clears the duplicate error; leaving the box checks the name again.
            err.SetError(tb_QueryName, "");
        }

        private void btn_SaveQuery_Click(object sender, EventArgs e)
        {
            switch (m_CurrentQuery.Status)
            {
                case eStatus.New:
                    // A name still flagged by tb_QueryName_Leave blocks the insert.
                    if (err.GetError(tb_QueryName) != "")
                    {
                        return;
                    }
                    m_CurrentQuery.qName = tb_QueryName.Text;
                    m_CurrentQuery.qquery = rtb_SqlQuery.Text;
                    CustomQueryModel.InsertOrUpdate(m_CurrentQuery);
                    break;
                case eStatus.Modified:
                    m_CurrentQuery.qquery = rtb_SqlQuery.Text;
                    CustomQueryModel.InsertOrUpdate(m_CurrentQuery);
                    break;
                // Any other Status writes nothing, yet the message and reload below still run.
                default:
                    break;
            }
            lbl_QueryValidation.Text = "Query was successfully saved";
            lbl_QueryValidation.Visible = true;
            // Reloading keeps the duplicate-name check in step with what was just saved.
            m_QueryList = CustomQueryModel.ReadAll();
            PopulateFgEdit();
        }

        private void rtb_SqlQuery_TextChanged(object sender, EventArgs e)
        {
            // Every edit cancels an earlier verification. A New query keeps its Status so Save
            // still inserts it.
            btn_SaveQuery.Enabled = false;
            if (m_CurrentQuery.Status != eStatus.New)
            {
                m_CurrentQuery.Status = eStatus.Modified;
            }
        }

        private void btn_CancelQuery_Click(object sender, EventArgs e)
        {
            // Hides the editor only; m_CurrentQuery keeps its value until the next open.
            lbl_QueryValidation.Visible = false;
            this.gb_CreateAddQuery.Visible = false;
        }

        private void btn_TestQuery_Click(object sender, EventArgs e)
        {
            // The rule Verify checks: only a query that begins with SELECT runs.
            err.SetError(rtb_SqlQuery, "");
            if (!rtb_SqlQuery.Text.TrimStart(' ').StartsWith(
                    "SELECT", StringComparison.InvariantCultureIgnoreCase))
            {
                err.SetError(
                    rtb_SqlQuery, "All queries must begin with SELECT");
                return;
            }
            // Runs the full query with no CheckQuery step, then swaps the editor for the result
            // panel.
            DataTable dt = GenericQueryModel.DtQuery(rtb_SqlQuery.Text);
            fg_TestQuery.DataSource = dt;
            fg_TestQuery.AutoSizeCols();
            this.gb_CreateAddQuery.Visible = false;
            this.gb_TestQuery.Visible = true;
        }

        private void btn_CloseTestQuery_Click(object sender, EventArgs e)
        {
            // Brings the editor back with its text unchanged.
            this.gb_TestQuery.Visible = false;
            this.gb_CreateAddQuery.Visible = true;
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // initialize screen, so if additional queries are added to db,
            // they will show up
            if (e.TabPage == this.tab_Display)
            {
                // Detached while the combo is refilled, so filling it does not run a query.
                // InitializeComponent never wires this handler, so this is its only subscription.
                this.gcb_SelectQuery.SelectedIndexChanged -=
                    this.Gcb_SelectQuery_SelectedIndexChanged;
                this.gcb_SelectQuery.SetComboEx(
                    CustomQueryModel.MakeCbOptions(null));
                this.gcb_SelectQuery.SelectedIndexChanged +=
                    this.Gcb_SelectQuery_SelectedIndexChanged;
                return;
            }
        }

        private void Gcb_SelectQuery_SelectedIndexChanged(
            object sender, EventArgs e)
        {
            // When the combo reports eBsAdditions.Invalid, no real query is picked and nothing
            // runs.
            if (this.gcb_SelectQuery.GetSelected(eBsAdditions.Invalid)
                == (int)eBsAdditions.Invalid)
            {
                return;
            }

            DataRow dr = this.gcb_SelectQuery.SelectedRow;
            // The selected row's qname column is used to re-read the stored query before running
            // its SQL.
            m_CurrentQuery = CustomQueryModel.ReadByName(dr.ToDbString("qname"));
            DataTable dt = GenericQueryModel.DtQuery(m_CurrentQuery.qquery);
            fg_QueryResults.DataSource = dt;
            fg_QueryResults.Cols[0].Visible = false;
            fg_QueryResults.AutoSizeCols();
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled, which callers
        /// test with IsNullOrWhiteSpace. For fileExt_ "csv" the filter is "File (*.csv)|*.csv".
        /// </summary>
        private string GetOutputPath(string title_, string fileExt_)
        {
            SaveFileDialog saveDialog = new SaveFileDialog
            {
                InitialDirectory = "C:\\",
                Title = title_,
                DefaultExt = fileExt_,
                Filter = "File (*." + fileExt_ + ")|*." + fileExt_,
                FilterIndex = 2
            };

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                return saveDialog.FileName;
            }
            else
            {
                return string.Empty;
            }
        }

        private void AsPrint(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            System.Drawing.Printing.PrintDocument pd = fg.PrintParameters.PrintDocument;
            pd.DefaultPageSettings.Landscape = true;
            // PrintDocument margins are in hundredths of an inch, so 150 is a 1.5 inch left
            // margin.
            pd.DefaultPageSettings.Margins.Left = 150;

            fg.PrintParameters.HeaderFont = new
                Font("Arial Black", 14, FontStyle.Bold);
            fg.PrintParameters.FooterFont = new
                Font("Arial Narrow", 8, FontStyle.Italic);

            System.Windows.Forms.PrintPreviewDialog ppd =
                fg.PrintParameters.PrintPreviewDialog;
            ppd.Text = "Query";
            ppd.StartPosition = FormStartPosition.CenterParent;
            ppd.WindowState = FormWindowState.Maximized;

            // Shows the maximized preview set up above, from which the user prints.
            fg.PrintGrid("Query",
                C1.Win.C1FlexGrid.PrintGridFlags.ShowPreviewDialog);
        }

        private void AsPdf(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            System.Drawing.Printing.PrintDocument pd = fg.PrintParameters.PrintDocument;
            pd.DocumentName = "Export to PDF";
            // Sends the print document straight to the printer named here, with no preview or file
            // dialog.
            pd.PrinterSettings.PrinterName = "Microsoft Print to PDF";

            pd.Print();
        }

        private void AsExcel(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            string fileName = GetOutputPath("Save Excell File", "xlsx");

            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            // Writes the grid as displayed to the chosen .xlsx path; a cancelled dialog returns
            // before this.
            C1.Win.C1FlexGrid.Extensions.SaveExcel(
                fg, fileName);
        }

        private void AsCSV(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            string fileName = GetOutputPath("Save CSV File", "csv");

            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            // Writes comma-separated text of the displayed cells using ASCII encoding, which turns
            // characters outside ASCII into '?'.
            C1.Win.C1FlexGrid.Extensions.SaveGrid(
                fg, fileName,
                C1.Win.C1FlexGrid.FileFormatEnum.TextComma,
                C1.Win.C1FlexGrid.FileFlags.AsDisplayed,
                System.Text.Encoding.ASCII);
        }

        /// <summary>
        /// Print, Excel and CSV output all take fg_QueryResults, the grid filled on the Output tab.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AsPrint(fg_QueryResults);
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AsExcel(fg_QueryResults);
        }

        private void commaSeparatedFileToolStripMenuItem_Click(
            object sender, EventArgs e)
        {
            this.AsCSV(fg_QueryResults);
        }

        private void pDFFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AsPdf(fg_TestQuery);
        }

	#region Windows Form Designer generated code

	/// <summary>
	/// Holds components such as err so Dispose can release them.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	private C1.Win.C1FlexGrid.C1FlexGrid fg_QueryResults;
	private System.Windows.Forms.TabControl Tab_Control;
	private System.Windows.Forms.TabPage tab_CreateEdit;
	private System.Windows.Forms.GroupBox gb_CreateAddQuery;
	private System.Windows.Forms.Button btn_CancelQuery;
	private System.Windows.Forms.Button btn_SaveQuery;
	private System.Windows.Forms.TextBox tb_QueryName;
	private System.Windows.Forms.Button btn_VerifySql;
	private System.Windows.Forms.RichTextBox rtb_SqlQuery;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label1;
	private C1.Win.C1FlexGrid.C1FlexGrid fg_Queries;
	private System.Windows.Forms.TabPage tab_Display;
	private System.Windows.Forms.Button btn_AddNewQuery;
	private System.Windows.Forms.ErrorProvider err;
	private System.Windows.Forms.Label lbl_QueryValidation;
	private System.Windows.Forms.Button btn_TestQuery;
	private System.Windows.Forms.GroupBox gb_TestQuery;
	private System.Windows.Forms.Button btn_CloseTestQuery;
	private C1.Win.C1FlexGrid.C1FlexGrid fg_TestQuery;
	private System.Windows.Forms.Label label3;
	private xWidgets.GenericComboBoxEx gcb_SelectQuery;
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem OutputToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;

	protected override void Dispose(bool disposing)
	{
		// Only the managed container is released here, and only on an explicit dispose; the base
		// class handles the rest.
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and wires the controls. gb_CreateAddQuery gets a small placeholder size that
	/// InitControl replaces, fg_Queries.MouseUp is attached in PopulateFgEdit, and the combo
	/// handler is attached in tabControl1_Selected.
	/// </summary>
	private void InitializeComponent()
	{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cCustomQuery));
            this.fg_QueryResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Tab_Control = new System.Windows.Forms.TabControl();
            this.tab_CreateEdit = new System.Windows.Forms.TabPage();
            this.gb_TestQuery = new System.Windows.Forms.GroupBox();
            this.btn_CloseTestQuery = new System.Windows.Forms.Button();
            this.fg_TestQuery = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_AddNewQuery = new System.Windows.Forms.Button();
            this.gb_CreateAddQuery = new System.Windows.Forms.GroupBox();
            this.btn_TestQuery = new System.Windows.Forms.Button();
            this.lbl_QueryValidation = new System.Windows.Forms.Label();
            this.btn_CancelQuery = new System.Windows.Forms.Button();
            this.btn_SaveQuery = new System.Windows.Forms.Button();
            this.tb_QueryName = new System.Windows.Forms.TextBox();
            this.btn_VerifySql = new System.Windows.Forms.Button();
            this.rtb_SqlQuery = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fg_Queries = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Display = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.gcb_SelectQuery = new xWidgets.GenericComboBoxEx();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.OutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.fg_QueryResults)).BeginInit();
            this.Tab_Control.SuspendLayout();
            this.tab_CreateEdit.SuspendLayout();
            this.gb_TestQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestQuery)).BeginInit();
            this.gb_CreateAddQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Queries)).BeginInit();
            this.tab_Display.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fg_QueryResults
            // 
            this.fg_QueryResults.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_QueryResults.Location = new System.Drawing.Point(6, 62);
            this.fg_QueryResults.Name = "fg_QueryResults";
            this.fg_QueryResults.Size = new System.Drawing.Size(972, 446);
            this.fg_QueryResults.TabIndex = 51;
            // 
            // Tab_Control
            // 
            this.Tab_Control.Controls.Add(this.tab_CreateEdit);
            this.Tab_Control.Controls.Add(this.tab_Display);
            this.Tab_Control.Location = new System.Drawing.Point(13, 81);
            this.Tab_Control.Name = "Tab_Control";
            this.Tab_Control.SelectedIndex = 0;
            this.Tab_Control.Size = new System.Drawing.Size(992, 612);
            this.Tab_Control.TabIndex = 52;
            this.Tab_Control.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tab_CreateEdit
            // 
            this.tab_CreateEdit.Controls.Add(this.gb_TestQuery);
            this.tab_CreateEdit.Controls.Add(this.btn_AddNewQuery);
            this.tab_CreateEdit.Controls.Add(this.gb_CreateAddQuery);
            this.tab_CreateEdit.Controls.Add(this.fg_Queries);
            this.tab_CreateEdit.Location = new System.Drawing.Point(4, 22);
            this.tab_CreateEdit.Name = "tab_CreateEdit";
            this.tab_CreateEdit.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CreateEdit.Size = new System.Drawing.Size(984, 586);
            this.tab_CreateEdit.TabIndex = 0;
            this.tab_CreateEdit.Text = "Create/Edit";
            this.tab_CreateEdit.UseVisualStyleBackColor = true;
            // 
            // gb_TestQuery
            // 
            this.gb_TestQuery.Controls.Add(this.btn_CloseTestQuery);
            this.gb_TestQuery.Controls.Add(this.fg_TestQuery);
            this.gb_TestQuery.Location = new System.Drawing.Point(210, 16);
            this.gb_TestQuery.Name = "gb_TestQuery";
            this.gb_TestQuery.Size = new System.Drawing.Size(752, 534);
            this.gb_TestQuery.TabIndex = 3;
            this.gb_TestQuery.TabStop = false;
            // 
            // btn_CloseTestQuery
            // 
            this.btn_CloseTestQuery.Location = new System.Drawing.Point(662, 16);
            this.btn_CloseTestQuery.Name = "btn_CloseTestQuery";
            this.btn_CloseTestQuery.Size = new System.Drawing.Size(75, 23);
            this.btn_CloseTestQuery.TabIndex = 2;
            this.btn_CloseTestQuery.Text = "Close";
            this.btn_CloseTestQuery.UseVisualStyleBackColor = true;
            this.btn_CloseTestQuery.Click += new System.EventHandler(this.btn_CloseTestQuery_Click);
            // 
            // fg_TestQuery
            // 
            this.fg_TestQuery.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_TestQuery.Location = new System.Drawing.Point(12, 45);
            this.fg_TestQuery.Name = "fg_TestQuery";
            this.fg_TestQuery.Size = new System.Drawing.Size(734, 483);
            this.fg_TestQuery.TabIndex = 0;
            // 
            // btn_AddNewQuery
            // 
            this.btn_AddNewQuery.Location = new System.Drawing.Point(25, 527);
            this.btn_AddNewQuery.Name = "btn_AddNewQuery";
            this.btn_AddNewQuery.Size = new System.Drawing.Size(151, 23);
            this.btn_AddNewQuery.TabIndex = 2;
            this.btn_AddNewQuery.Text = "Add New Query";
            this.btn_AddNewQuery.UseVisualStyleBackColor = true;
            this.btn_AddNewQuery.Click += new System.EventHandler(this.btn_AddNewQuery_Click);
            // 
            // gb_CreateAddQuery
            // 
            this.gb_CreateAddQuery.Controls.Add(this.btn_TestQuery);
            this.gb_CreateAddQuery.Controls.Add(this.lbl_QueryValidation);
            this.gb_CreateAddQuery.Controls.Add(this.btn_CancelQuery);
            this.gb_CreateAddQuery.Controls.Add(this.btn_SaveQuery);
            this.gb_CreateAddQuery.Controls.Add(this.tb_QueryName);
            this.gb_CreateAddQuery.Controls.Add(this.btn_VerifySql);
            this.gb_CreateAddQuery.Controls.Add(this.rtb_SqlQuery);
            this.gb_CreateAddQuery.Controls.Add(this.label2);
            this.gb_CreateAddQuery.Controls.Add(this.label1);
            this.gb_CreateAddQuery.Location = new System.Drawing.Point(34, 11);
            this.gb_CreateAddQuery.Name = "gb_CreateAddQuery";
            this.gb_CreateAddQuery.Size = new System.Drawing.Size(133, 31);
            this.gb_CreateAddQuery.TabIndex = 1;
            this.gb_CreateAddQuery.TabStop = false;
            // 
            // btn_TestQuery
            // 
            this.btn_TestQuery.Location = new System.Drawing.Point(304, 440);
            this.btn_TestQuery.Name = "btn_TestQuery";
            this.btn_TestQuery.Size = new System.Drawing.Size(89, 23);
            this.btn_TestQuery.TabIndex = 8;
            this.btn_TestQuery.Text = "Test the query";
            this.btn_TestQuery.UseVisualStyleBackColor = true;
            this.btn_TestQuery.Click += new System.EventHandler(this.btn_TestQuery_Click);
            // 
            // lbl_QueryValidation
            // 
            this.lbl_QueryValidation.AutoSize = true;
            this.lbl_QueryValidation.Location = new System.Drawing.Point(192, 82);
            this.lbl_QueryValidation.Name = "lbl_QueryValidation";
            this.lbl_QueryValidation.Size = new System.Drawing.Size(163, 13);
            this.lbl_QueryValidation.TabIndex = 7;
            this.lbl_QueryValidation.Text = "Query was validated succussfully";
            this.lbl_QueryValidation.Visible = false;
            // 
            // btn_CancelQuery
            // 
            this.btn_CancelQuery.Location = new System.Drawing.Point(6, 440);
            this.btn_CancelQuery.Name = "btn_CancelQuery";
            this.btn_CancelQuery.Size = new System.Drawing.Size(75, 23);
            this.btn_CancelQuery.TabIndex = 6;
            this.btn_CancelQuery.Text = "Cancel";
            this.btn_CancelQuery.UseVisualStyleBackColor = true;
            this.btn_CancelQuery.Click += new System.EventHandler(this.btn_CancelQuery_Click);
            // 
            // btn_SaveQuery
            // 
            this.btn_SaveQuery.Location = new System.Drawing.Point(672, 440);
            this.btn_SaveQuery.Name = "btn_SaveQuery";
            this.btn_SaveQuery.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveQuery.TabIndex = 5;
            this.btn_SaveQuery.Text = "Save Query";
            this.btn_SaveQuery.UseVisualStyleBackColor = true;
            this.btn_SaveQuery.Click += new System.EventHandler(this.btn_SaveQuery_Click);
            // 
            // tb_QueryName
            // 
            this.tb_QueryName.Location = new System.Drawing.Point(99, 36);
            this.tb_QueryName.Name = "tb_QueryName";
            this.tb_QueryName.Size = new System.Drawing.Size(228, 20);
            this.tb_QueryName.TabIndex = 4;
            this.tb_QueryName.TextChanged += new System.EventHandler(this.tb_QueryName_TextChanged);
            this.tb_QueryName.Leave += new System.EventHandler(this.tb_QueryName_Leave);
            // 
            // btn_VerifySql
            // 
            this.btn_VerifySql.Location = new System.Drawing.Point(99, 77);
            this.btn_VerifySql.Name = "btn_VerifySql";
            this.btn_VerifySql.Size = new System.Drawing.Size(75, 23);
            this.btn_VerifySql.TabIndex = 3;
            this.btn_VerifySql.Text = "Verify Query";
            this.btn_VerifySql.UseVisualStyleBackColor = true;
            this.btn_VerifySql.Click += new System.EventHandler(this.btn_VerifySql_Click);
            // 
            // rtb_SqlQuery
            // 
            this.rtb_SqlQuery.Location = new System.Drawing.Point(27, 119);
            this.rtb_SqlQuery.Name = "rtb_SqlQuery";
            this.rtb_SqlQuery.Size = new System.Drawing.Size(670, 283);
            this.rtb_SqlQuery.TabIndex = 2;
            this.rtb_SqlQuery.Text = "";
            this.rtb_SqlQuery.TextChanged += new System.EventHandler(this.rtb_SqlQuery_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "SQL Query";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Query Name";
            // 
            // fg_Queries
            // 
            this.fg_Queries.ColumnInfo = "10,1,0,0,0,-1,Columns:0{Visible:False;}\t";
            this.fg_Queries.Location = new System.Drawing.Point(25, 48);
            this.fg_Queries.Name = "fg_Queries";
            this.fg_Queries.Size = new System.Drawing.Size(151, 473);
            this.fg_Queries.TabIndex = 0;
            // 
            // tab_Display
            // 
            this.tab_Display.Controls.Add(this.label3);
            this.tab_Display.Controls.Add(this.gcb_SelectQuery);
            this.tab_Display.Controls.Add(this.fg_QueryResults);
            this.tab_Display.Location = new System.Drawing.Point(4, 22);
            this.tab_Display.Name = "tab_Display";
            this.tab_Display.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Display.Size = new System.Drawing.Size(984, 586);
            this.tab_Display.TabIndex = 1;
            this.tab_Display.Text = "Ouput";
            this.tab_Display.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 53;
            this.label3.Text = "Select Query to run";
            // 
            // gcb_SelectQuery
            // 
            this.gcb_SelectQuery.CodeWidth = 0;
            this.gcb_SelectQuery.DisplayMember = "Text";
            this.gcb_SelectQuery.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_SelectQuery.FacilityColumn = null;
            this.gcb_SelectQuery.FacilityId = null;
            this.gcb_SelectQuery.FormattingEnabled = true;
            this.gcb_SelectQuery.ItemHeight = 14;
            this.gcb_SelectQuery.Location = new System.Drawing.Point(129, 22);
            this.gcb_SelectQuery.Name = "gcb_SelectQuery";
            this.gcb_SelectQuery.NameWidth = 0;
            this.gcb_SelectQuery.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_SelectQuery.Opts")));
            this.gcb_SelectQuery.SelectedRow = null;
            this.gcb_SelectQuery.Size = new System.Drawing.Size(266, 20);
            this.gcb_SelectQuery.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gcb_SelectQuery.TabIndex = 52;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OutputToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(256, 24);
            this.menuStrip1.TabIndex = 67;
            this.menuStrip1.Text = "menuStrip2";
            // 
            // OutputToolStripMenuItem
            // 
            this.OutputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.excelToolStripMenuItem});
            this.OutputToolStripMenuItem.Name = "OutputToolStripMenuItem";
            this.OutputToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.OutputToolStripMenuItem.Text = "Output";
            this.OutputToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            // 
            // cCustomQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.Tab_Control);
            this.Name = "cCustomQuery";
            this.Size = new System.Drawing.Size(1024, 710);
            ((System.ComponentModel.ISupportInitialize)(this.fg_QueryResults)).EndInit();
            this.Tab_Control.ResumeLayout(false);
            this.tab_CreateEdit.ResumeLayout(false);
            this.gb_TestQuery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_TestQuery)).EndInit();
            this.gb_CreateAddQuery.ResumeLayout(false);
            this.gb_CreateAddQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Queries)).EndInit();
            this.tab_Display.ResumeLayout(false);
            this.tab_Display.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

	}
	#endregion
    }
}
