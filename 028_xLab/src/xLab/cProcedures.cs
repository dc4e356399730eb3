/*
 * A WinForms control for editing lab test definitions. InitControl binds the lookup tables to
 * their combo boxes, stacks and hides the detail group boxes, and sets up the formula script
 * editor. A test is picked by typing its code or by pressing F3 to search; readTestData loads it
 * and populateTest copies it into the controls. GB_Test_Leave and setTestItems copy the controls
 * back into thistestdata and move its status from UNCHANGED to MODIFIED when fields differ.
 * SaveTest_Click then saves, updates or starts a new test, chosen by the save button's caption.
 * The initialize flag is set while code fills controls so that change handlers ignore those
 * changes.
 */
#pragma warning disable IDE1006 // Naming Styles
using C1.Win.C1FlexGrid;
using CommonControls;
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLabShared;
using xLab.Common;
using TestHelper = xLabShared.TestHelper;
using xLab.Enums;

namespace xLab {
	public partial class cProcedures : UserControl, CommonLib.IControlInit {
		/// <summary>
		/// Set by enableDelete and disableDelete, in step with the colour of the delete menu item.
		/// </summary>
		private bool allowDelete;
		private bool skipAlphaValidate;

		private xLabShared.xLogger logger = xLogger.Instance;
		private GlobalData globalData = GlobalData.Instance;
		/// <summary>
		/// True while code is filling controls, so that TestIndex_changed ignores the index changes
		/// this causes; it starts true and is cleared at the end of InitControl, populateTest and
		/// setTestItems.
		/// </summary>
		private bool initialize = true;
		private bool calculationChanged = false;
		private int changedCalculation = -1;
		private int currentResult = -1;
		private int currentResultRow = -1;
		private int currentRefRng = -1;
		private int currentAlphaResult = -1;
		private int currentDeltaRng = -1;
		/// <summary>
		/// The test being edited; null means none is loaded yet, which is the only case in which
		/// TestCode_Validating looks the typed code up.
		/// </summary>
		private TestData thistestdata;
		private xLabShared.Result thisResult;
		private xLabShared.Results thisResults;
		private ReferenceRanges thisRefRng;
		private DeltaRanges thisDeltaRng;
		private xLabShared.Calculated thisCalc;
		private xLabShared.AlphaResults thisAlphs;
		/// <summary>
		/// Print order entries for the loaded test, read by ts_id in populateTest and emptied when
		/// SaveTest_Click starts a new test.
		/// </summary>
		private List<TestPo> testPoList;
		private List<ResultPo> resultPoList;
		
		/// <summary>
		/// One table shared by both species combo boxes; see the separate BindingContext in
		/// InitControl.
		/// </summary>
		private DataTable dtSpecies;
		private DataTable dtContainers = new DataTable();
		private DataTable dtResultCodes = new DataTable();
		private DataTable dtResultTypes = new DataTable();
		private DataTable dtResultFlags = new DataTable();
		private DataTable dtTestTypes = new DataTable();
		private TestHelper th;
		private RaceHelper rh;
		private PrintOrderHelper ph;
		/// <summary>
		/// Set by the text and checkbox change handlers and cleared after a load; isDirty uses it
		/// to decide whether to prompt.
		/// </summary>
		private bool mTestDirty;

		//Class Variables for Grid Winwidgets
		private CellStyle csSelected;

		/// <summary>
		/// Created in InitControl together with csSelected as named styles of fg_Results.
		/// </summary>
		private CellStyle csNotSelected;
		/// <summary>
		/// A named style of fg_RefRange, dark grey with a strikeout font.
		/// </summary>
		private CellStyle csDeleted;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btn_AddResult;
		private System.Windows.Forms.GroupBox gb_DGVAlpha;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.DataGridView dgv_Alpha;
		private System.Windows.Forms.DataGridViewTextBoxColumn code;
		private System.Windows.Forms.DataGridViewTextBoxColumn description;
		private System.Windows.Forms.DataGridViewTextBoxColumn flag;
		private System.Windows.Forms.GroupBox gb_DGVDelta;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox gb_DGVRefRng;
		private System.Windows.Forms.Button btn_AddRefRng;
		private System.Windows.Forms.DataGridView dgv_RefRange;
		private System.Windows.Forms.DataGridViewTextBoxColumn agelow;
		private System.Windows.Forms.DataGridViewTextBoxColumn agehigh;
		private System.Windows.Forms.DataGridViewTextBoxColumn sex;
		private System.Windows.Forms.GroupBox gb_DGVResult;
		private System.Windows.Forms.Button btn_NewResult;
		private System.Windows.Forms.GroupBox gb_Calculation;
		private System.Windows.Forms.GroupBox gb_Calculated;
		private System.Windows.Forms.TextBox tb_Calculated_DP;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox tb_Calculated_Units;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.GroupBox gb_Deltarange;
		private System.Windows.Forms.Label lbl_DeltaPrompt;
		private System.Windows.Forms.Label lbl_DeltaError;
		private System.Windows.Forms.Button btn_DeltaRemove;
		private System.Windows.Forms.TextBox tb_DeltaSex;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Button btn_DeltaAdd;
		private System.Windows.Forms.ComboBox cb_DeltaSpecies;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.TextBox tb_RangeB;
		private System.Windows.Forms.TextBox tb_RangeA;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.TextBox tb_DeltaAgeHigh;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.TextBox tb_DeltaAgeLow;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.GroupBox gb_AlphaResult;
		private System.Windows.Forms.Button btn_AlphaRemove;
		private xWidgets.MultiColumnComboBox mcb_Alphaflag;
		private System.Windows.Forms.Button btn_AlphaAdd;
		private System.Windows.Forms.TextBox tb_AlphaDescription;
		private System.Windows.Forms.TextBox tb_AlphaCode;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.GroupBox gb_refrange;
		private System.Windows.Forms.Label lbl_RefRangePrompt;
		private System.Windows.Forms.Label lbl_refrangeError;
		private System.Windows.Forms.Button btn_RefRemove;
		private System.Windows.Forms.TextBox tb_sex;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Button btn_refrange;
		private System.Windows.Forms.ComboBox cb_species;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox tb_CritHigh;
		private System.Windows.Forms.TextBox tb_high;
		private System.Windows.Forms.TextBox tb_low;
		private System.Windows.Forms.TextBox tb_CritLow;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox tb_AgeHigh;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox tb_AgeLow;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox gb_result;
		private xWidgets.MultiColumnComboBox mcb_ResultType;
		private System.Windows.Forms.Button btn_RemoveResult;
		private System.Windows.Forms.TextBox tb_ResultCode;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tb_resultName;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox gb_numeric;
		private System.Windows.Forms.Label lbl_NumericError;
		private System.Windows.Forms.TextBox tb_Numeric_Tech_High;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox tb_Numeric_Tech_Low;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox tb_Numeric_DP;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tb_numeric_Units;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox gb_test;
		private System.Windows.Forms.Label lbl_FeedBack;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox tb_Note;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label lbl_TestError;
		private System.Windows.Forms.Button btn__SaveTest;
		private System.Windows.Forms.CheckBox ck_confidential;
		private xWidgets.MultiColumnComboBox mcb_containers;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tb_TestName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tb_TestCode;
		private System.Windows.Forms.DataGridView dgv_workstations;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem1;
		private System.Windows.Forms.ToolTip TT;
		private System.Windows.Forms.MaskedTextBox mtb_Order;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Button btn_CreateTest;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hL7FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cSVFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem excelFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
		private CommonControls.ScriptControl scriptControl1;
		private System.Windows.Forms.Button btn_View;
		private System.Windows.Forms.Button btn_CalcSaveUpdate;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_RefRange;
		private System.Windows.Forms.ToolStripMenuItem reflagRangesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem reflagReferenceRangesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createEMRCompendiumToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem displayTestListToolStripMenuItem;
		private System.Windows.Forms.NumericUpDown nud_Volume;
		private System.Windows.Forms.ToolStripMenuItem deleteTestToolStripMenuItem;
		private System.Windows.Forms.GroupBox gb_Drugs;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox tb_Drugs_UpperLimit;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.TextBox tb_Drug_CutOff;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox tb_Drugs_DP;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.TextBox tb_Drug_Units;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.GroupBox gb_Threshold;
		private System.Windows.Forms.TextBox tb_Threshold;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Button btn_UpdateResult;
		private System.Windows.Forms.ComboBox cb_Threshold_Class;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.TextBox tb_Threshold_Units;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btn_LOINC;
		private System.Windows.Forms.TextBox tb_LOINC;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.GroupBox gb_NoResult;
		private System.Windows.Forms.RichTextBox rtb_NoResult;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.CheckBox ckb_NoReport;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_DeltaRng;
		private System.Windows.Forms.GroupBox gb_Alpha;
		private System.Windows.Forms.TextBox tb_AlphaRange;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.TextBox tb_AlphaUnits;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.CheckBox ckb_ResultRequired;
		private C1.Win.C1FlexGrid.C1FlexGrid fg_Alpha;

		/// <summary>
		/// Builds only the designer controls; InitControl must run before a test is loaded or
		/// saved, because th and ph are created there.
		/// </summary>
		public cProcedures() {
			InitializeComponent();
			this.Readable();
		}

		/// <summary>
		/// Loads the lookups through one MySQLHelper connection, lays out the panels and sets up
		/// the script editor. It ends by clearing the form with initialize cleared, delete disabled
		/// and mTestDirty false.
		/// </summary>
		public void InitControl() {
			th = new TestHelper();
			rh = new RaceHelper();
			ph = new PrintOrderHelper();
			testPoList = new List<TestPo>();
			resultPoList = new List<ResultPo>();

			// Declared before the try so the finally block can tell whether a connection was made.
			MySQLHelper mysql = null;
			// Keeps change handlers quiet while the data sources are bound and the selections are
			// reset.
			initialize = true;
			try {
				mysql = new MySQLHelper();
				string query = "Select cs_id,cs_code,cs_name from containerstatic";
				dtContainers = mysql.dtQuery(query);
				mcb_containers.DataSource = dtContainers;
				mcb_containers.DisplayMember = "cs_name";
				mcb_containers.ValueMember = "cs_id";
				mcb_containers.AutoComplete = true;
				mcb_containers.AutoDropdown = true;
				// A cleared index and text mean no container is preselected for a new test.
				mcb_containers.SelectedIndex = -1;
				mcb_containers.Text = "";
				// One width for each selected column, id first; the zero width keeps the id out of
				// view while code and name show.
				mcb_containers.ColumnWidths = "0;60;150";

				query = "Select rfs_id,rfs_code,rfs_description From flagstatic";
				dtResultFlags = mysql.dtQuery(query);
				mcb_Alphaflag.DataSource = dtResultFlags;
				mcb_Alphaflag.DisplayMember = "rfs_description";
				mcb_Alphaflag.ValueMember = "rfs_id";
				mcb_Alphaflag.AutoComplete = true;
				mcb_Alphaflag.AutoDropdown = true;
				mcb_Alphaflag.Text = "";
				mcb_Alphaflag.ColumnWidths = "0;60;150";

				// Only enabled result types are offered.
				query = "Select * from resulttypesstatic Where rts_enabled = TRUE";
				dtResultTypes = mysql.dtQuery(query);
				mcb_ResultType.DataSource = dtResultTypes;
				mcb_ResultType.DisplayMember = "rts_name";
				mcb_ResultType.ValueMember = "rts_id";
				mcb_ResultType.AutoComplete = true;
				mcb_ResultType.AutoDropdown = true;
				mcb_ResultType.SelectedIndex = -1;
				mcb_ResultType.ColumnWidths = "0;60;100";

				dtSpecies = new DataTable();
				rh.readSpecies(out dtSpecies);
				cb_species.DataSource = dtSpecies;
				cb_species.DisplayMember = "Description";
				cb_species.ValueMember = "sr_idx";
				cb_species.SelectedIndex = -1;

				// Both species boxes bind to the same dtSpecies. A BindingContext of its own gives
				// this box its own current row, so a choice in one box does not move the other.
				cb_DeltaSpecies.BindingContext = new BindingContext();
				cb_DeltaSpecies.DataSource = dtSpecies;
				cb_DeltaSpecies.DisplayMember = "Description";
				cb_DeltaSpecies.ValueMember = "sr_idx";
				cb_DeltaSpecies.SelectedIndex = -1;

				PMHelper pmh = new PMHelper();
				DataTable dt = pmh.readDtDrugFamies();
				cb_Threshold_Class.DataSource = dt;
				cb_Threshold_Class.DisplayMember = "drgf_name";
				cb_Threshold_Class.ValueMember = "drgf_idx";
				cb_Threshold_Class.SelectedIndex = -1;

				// Runs before the grid mouse handlers are attached.
				resetControls();

				fg_RefRange.MouseUp += new MouseEventHandler(fg_RefRange_MouseUp);
				fg_DeltaRng.MouseUp += new MouseEventHandler(fg_DeltaRng_MouseUp);
				fg_Results.MouseUp += new MouseEventHandler(fg_Results_MouseUp);
				fg_Alpha.MouseUp += new MouseEventHandler(fg_Alpha_MouseUp);

				// Selected and NotSelected are registered on fg_Results, but Deleted is registered
				// on fg_RefRange.
				csSelected = (CellStyle)fg_Results.Styles.Add("Selected");
				csSelected.BackColor = Color.DarkBlue;
				csSelected.ForeColor = Color.White;
				csNotSelected = (CellStyle)fg_Results.Styles.Add("NotSelected");
				csNotSelected.BackColor = Color.White;
				csNotSelected.ForeColor = Color.Black;
				csDeleted = (CellStyle)fg_RefRange.Styles.Add("Deleted");
				csDeleted.BackColor = Color.DarkGray;
				// Builds the strikeout font from the control's own font, so size and family match.
				csDeleted.Font = new Font(Font, FontStyle.Strikeout);

				// Every position and size goes through this.Scaled. gb_numeric, gb_Drugs,
				// gb_Threshold and gb_Alpha share one spot, and here all of them except gb_numeric
				// start hidden.
				gb_refrange.Visible = false;
				gb_DGVAlpha.Location = (Point)this.Scaled(23, 332);
				gb_DGVAlpha.Height = this.Scaled(0, 375).Height;
				gb_AlphaResult.Location = (Point)this.Scaled(355, 344);
				gb_DGVDelta.Location = (Point)this.Scaled(23, 484);
				gb_Deltarange.Location = (Point)this.Scaled(355, 484);
				gb_DGVRefRng.Location = (Point)this.Scaled(23, 341);
				gb_refrange.Location = (Point)this.Scaled(355, 344);
				gb_DGVResult.Location = (Point)this.Scaled(23, 162);

				gb_result.Location = (Point)this.Scaled(468, 169);
				gb_numeric.Location = (Point)this.Scaled(705, 178);
				gb_Drugs.Location = (Point)this.Scaled(705, 178);
				gb_Drugs.Size = this.Scaled(291, 105);
				gb_Drugs.Visible = false;
				gb_Threshold.Location = (Point)this.Scaled(705, 178);
				gb_Threshold.Size = this.Scaled(291, 105);
				gb_Threshold.Visible = false;
				gb_Alpha.Location = (Point)this.Scaled(705, 178);
				gb_Alpha.Size = this.Scaled(291, 105);
				gb_Alpha.Visible = false;
				gb_Calculated.Location = (Point)this.Scaled(719, 168);
				gb_Calculation.Location = (Point)this.Scaled(23, 329);
				// The calculation panel is raised above the range panels it overlaps and starts
				// hidden.
				gb_Calculation.BringToFront();
				gb_Calculation.Size = this.Scaled(927, 342);
				gb_Calculation.Visible = false;

				gb_NoResult.Location = (Point)this.Scaled(712, 169);
				gb_NoResult.Size = this.Scaled(291, 105);
				gb_NoResult.Visible = false;

				btn_AddResult.Visible = false;
				btn_UpdateResult.Visible = false;

				TT.SetToolTip(tb_TestCode, "Press F3 to select a test to edit");
				TT.SetToolTip(nud_Volume, "The volume (in ml) that this test requires");
				TT.SetToolTip(tb_Note, "Note that will show up on Order Entry for this test");
			} catch (Exception exc) {
				logger.logEvnt(xLogger.ErrorType.EXCEPTION, "Procedures", exc.Message.ToString());
			} finally {
				// The connection is closed whether or not the lookups succeeded.
				if (mysql != null) mysql.Disconnect();
			}
			MenuColors.SetScreenToolStrip(menuStrip1);

			this.BackColor = System.Drawing.Color.Transparent;

			// Detaching first means a repeated InitControl call does not subscribe the validate
			// and popup handlers twice when they are attached again below.
			this.scriptControl1.validateFunction -= new ScriptControl.ValidateFunctionHandler(this.scriptControl1_validateFunction);
			this.scriptControl1.popupFunction -= new ScriptControl.ValidationPopUpHandler(this.scriptControl1_popupFunction);
			this.scriptControl1.ScriptTextChanged -= new System.EventHandler(this.scriptControl1_ScriptTextChanged);
			this.scriptControl1.methods = new string[] { };
			// Unit and justification tokens that the editor treats as keywords.
			this.scriptControl1.keywords = new string[] { "RJSF", "LJ", "RJZF", "LBS", "KG", "IN", "CM", "H", "M", "D", "Y" };
			this.scriptControl1.snippets = new string[]{
				"Result('^')",
				"if(^Condition , T, F )",
				"Sex()",
				"Race()",
				"OrdDoc()",
				"OrdLoc()",
				"Age()",
				"DOB()",
				"Fasting()",
				"Height(^)",
				"Weight(^)",
				"Age(^)",
				"Rflag(^Code)",
				"Result(^Code)",
				"Sqrt(^)",
				"Log10(^)",
				"Log(^,base)",
				"Exp(^)",
				"Pow(^,Power)",
				"Round(^,digits)" };
			this.scriptControl1.declarationSnippets = new string[] { };
			// A pipe-separated list of the keywords plus the function names that appear in the
			// snippets.
			this.scriptControl1.keywordHighlight = "RJSF|LJ|RJZF|LBS|KG|IN|CM|H|M|D|Y|if|Sex|Race|OrdDoc|OrdLoc|Age|DOB|Fasting|Height|Weight|Rflag|Result|Sqrt|Log10|Log|Exp|Pow|Round";
			this.scriptControl1.validateFunction += new ScriptControl.ValidateFunctionHandler(this.scriptControl1_validateFunction);
			this.scriptControl1.popupFunction += new ScriptControl.ValidationPopUpHandler(this.scriptControl1_popupFunction);
			this.scriptControl1.ScriptTextChanged -= new System.EventHandler(this.scriptControl1_ScriptTextChanged);
			scriptControl1.HelpPath = $"{globalData.programDataPath}\\Help\\Utilities\\CalcResults.html";
			// Called only after the keywords, snippets, handlers and help path are set.
			scriptControl1.initializeControl(false);

			// Cleared before clearTest so that the next code typed is looked up by
			// TestCode_Validating.
			thistestdata = null;
			clearTest();
			// Lowered only after clearTest, so clearing the form does not trigger the change
			// handlers.
			initialize = false;
			tb_TestCode.Focus();
			// Delete stays off until populateTest loads an existing test.
			disableDelete();
			lbl_FeedBack.Visible = false;
			lbl_TestError.Visible = false;
			mTestDirty = false;
		}

		/// <summary>
		/// Returns true only when the user cancels, meaning the caller should stay on this screen.
		/// Yes runs Save_Click and then returns false, as do No, any other dialog result, and the
		/// case where nothing is modified.
		/// </summary>
		public bool isDirty() {
			// if _modified
			if (mTestDirty || isResultModified()) {
				MsgBoxExit exit = new MsgBoxExit();
				exit.ShowDialog();
				var result = exit.DialogResult;
				switch (result) {
					case DialogResult.Cancel:
						// stay in app don;t change focus
						return true;

					case DialogResult.No:
						// dirty but dont save
						return false;

					case DialogResult.Yes:
						Save_Click(this, EventArgs.Empty);
						break;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Test the specified script
		/// </summary>
		/// <param name="script">the formula to test</param>
		/// <param name="Args">control parameter for the script. we use the result for the returned result and error text for any errors</param>
		private void scriptControl1_testFunction(string script, vFunctionArgs Args) {
			// Null is the result left behind when the user cancels the value dialog.
			Args.Result = null;
			xLab.Common.Functions f = new xLab.Common.Functions();
			try {
				// Parses the script into the variables it references, using the current result
				// code; a parse error is turned into an exception so it reaches the catch.
				List<Varg> varg = f.getVargList(script, out vFunctionArgs parsed, tb_ResultCode.Text);
				if (parsed.ErrorTxt.ToString() != string.Empty)
					throw new Exception(parsed.ErrorTxt.ToString());
				dCalcValData dCalcValData = new dCalcValData(varg);
				// The user enters trial values for each variable, and the expression is evaluated
				// with those values.
				dCalcValData.ShowDialog();
				if (dCalcValData.cancel) return;
				vFunctionArgs evaluated = f.validateExpression(script, dCalcValData._list);
				Args.Result = evaluated.Result;
				Args.ErrorTxt = evaluated.ErrorTxt;
			} catch (Exception ex) {
				// Any failure reports a Result of 1 with the exception text, which the popup shows
				// as a validation error.
				Args.Result = 1;
				Args.ErrorTxt = ex.Message;
			}
		}

		private void scriptControl1_ScriptTextChanged(object sender, EventArgs e) {
		}

		// Validate the specified script
		//
		// script: the script to validate
		// Args: receives the result and any error text
		private void scriptControl1_validateFunction(string script, out vFunctionArgs Args) {
			Args = new vFunctionArgs();
			Args.Result = null;
			xLab.Common.Functions f = new xLab.Common.Functions();
			try {
				List<Varg> varg = f.getVargList(script, out Args, tb_ResultCode.Text);
				if (Args.ErrorTxt.ToString() != string.Empty)
					throw new Exception(Args.ErrorTxt.ToString());
				dCalcValData dCalcValData = new dCalcValData(varg);
				dCalcValData.ShowDialog();
				if (dCalcValData.cancel) return;
				Args = f.validateExpression(script, dCalcValData._list);
			} catch (Exception ex) {
				Args.Result = 1;
				Args.ErrorTxt = ex.Message;
			}
		}

		// cleanup the popup display
		//
		// Args: the arguments as populated by validate
		// feedback: a feedback object to be populated. We use the full collection below
		private void scriptControl1_popupFunction(vFunctionArgs Args, out ScriptControl.Feedback feedback) {
			feedback = new ScriptControl.Feedback();

			if (string.IsNullOrEmpty((string)Args.ErrorTxt)) {
				feedback.msg = $"Validation Complete: Result = {Args.Result}";
				feedback.backcolor = Color.White;
				feedback.forecolor = Color.Black;
			} else {
				feedback.msg = "Validation Error: " + Args.ErrorTxt;
				feedback.backcolor = Color.Red;
				feedback.forecolor = Color.White;
			}
		}

		/// <summary>
		/// After validation, the button caption picks the action. Save creates, saves and clears
		/// the form. Update marks the loaded test MODIFIED, saves it and keeps it on screen. Any
		/// other caption, such as Add Test, starts a new TestData, empties the print order lists
		/// and shows the results grid without writing anything.
		/// </summary>
		private void SaveTest_Click(object sender, EventArgs e) {
			string errors = verifyTestFields();
			if (errors != string.Empty) {
				lbl_TestError.Text = errors;
				lbl_TestError.ForeColor = Color.Red;
				lbl_TestError.Visible = true;
				// Validation errors keep focus inside the test fields, at the volume box.
				nud_Volume.Focus();
				return;
			}
			lbl_TestError.Visible = false;
			if (btn__SaveTest.Text == "Save") {
				thistestdata = new TestData();
				setTestItems();
				if (th.saveTestData(thistestdata)) {
					lbl_FeedBack.Text = string.Format("{0} Saved!", thistestdata.ts_name.ToString());
					lbl_TestError.ForeColor = Color.Black;
					lbl_FeedBack.Visible = true;
					// Only a successful new save clears the form; a failed save leaves the entries
					// in place.
					clearTest();
				}
			} else if (btn__SaveTest.Text == "Update") {
				thistestdata.status = eStatus.MODIFIED;
				setTestItems();
				if (th.saveTestData(thistestdata)) {
					lbl_FeedBack.Text = string.Format("{0} Updated!", thistestdata.ts_name.ToString());
					lbl_TestError.ForeColor = Color.Black;
					lbl_FeedBack.Visible = true;
				}
			} else {
				// Add This Test
				thistestdata = new TestData();
				testPoList.Clear();
				resultPoList.Clear();
				setTestItems();
				setup_FGResults();
				gb_DGVResult.Visible = true;
			}
		}

		private void TestIndex_changed(object sender, System.EventArgs e) {
			// Ignored while code is filling controls; a change made by the user switches the
			// button to add mode.
			if (initialize) return;
			btn__SaveTest.Text = "Add Test";
			btn__SaveTest.Visible = true;
		}

		private void _TestTextChanged(object sender, EventArgs e) {
			mTestDirty = true;
		}

		private void ckb_NoReport_CheckedChanged(object sender, EventArgs e) {
			mTestDirty = true;
		}

		private void ck_confidential_CheckedChanged(object sender, EventArgs e) {
			mTestDirty = true;
		}

		private void TestCode_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			// Runs only when a code is typed and no test is loaded. An unknown code leaves
			// thistestdata null and opens an empty results grid for a new test.
			if (tb_TestCode.Text == "" || thistestdata != null) return;
			TestHelper th = new TestHelper();
			thistestdata = th.readTestData(tb_TestCode.Text);
			if (thistestdata == null) {
				setup_FGResults();
				gb_DGVResult.Visible = true;
				return;
			}
			resetControls();
			populateTest();
		}

		/// <summary>
		/// F3 lists tests in code order, narrowed to codes that start with the typed text.
		/// </summary>
		private void TestCode_KeyPress(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.F3) {
				var selectString = "Select ts_code AS Code, ts_name AS Name FROM teststatic ";
				if (tb_TestCode.Text.Length != 0) {
					// Doubles backslashes and single quotes for the MySQL string literal; for
					// example, AB'C becomes the pattern AB''C%. A typed % or _ still acts as a
					// wildcard.
					string codeFilter = tb_TestCode.Text.Replace("\\", "\\\\").Replace("'", "''");
					selectString += $" Where ts_code Like '{codeFilter}%'";
				}
				selectString += " Order By ts_code";
				FindPopUp fPop = new FindPopUp(selectString, "Select Test to Edit", tb_TestCode);
				fPop.ShowDialog(this);
				// Closing the popup without a choice leaves the form unchanged.
				if (fPop.Selected != null) {
					tb_TestCode.Text = fPop.Selected["Code"].ToString();
					resetControls();
					TestHelper th = new TestHelper();
					thistestdata = th.readTestData(tb_TestCode.Text);
					populateTest();
				}
			}
		}

		private void enableDelete() {
			// White marks delete as available; grey marks it as off.
			deleteTestToolStripMenuItem.ForeColor = Color.White;
			allowDelete = true;
		}

		private void disableDelete() {
			deleteTestToolStripMenuItem.ForeColor = ColorTranslator.FromHtml("#666666");
			allowDelete = false;
		}

		/// <summary>
		/// Copies the loaded test into the controls and locks the code box, because the code
		/// identifies an existing test. It loads the print order lists by ts_id and switches the
		/// button to Update. mTestDirty is cleared last, after every assignment that could have set
		/// it.
		/// </summary>
		private void populateTest() {
			initialize = true;
			enableDelete();
			tb_TestCode.Text = thistestdata.ts_code;
			tb_TestCode.Enabled = false;
			tb_TestName.Text = thistestdata.ts_name;
			mcb_containers.SelectedValue = thistestdata.ts_primarycontainer;
			// Convert.ToDecimal turns a null volume into 0.
			nud_Volume.Value = Convert.ToDecimal(thistestdata.ts_volume);
			ck_confidential.Checked = thistestdata.ts_confidential;
			ckb_NoReport.Checked = thistestdata.ts_noreport;
			tb_Note.Text = thistestdata.ts_note;

			testPoList = ph.readTestPoByTest(thistestdata.ts_id);
			resultPoList = ph.readResultPoByTest(thistestdata.ts_id);

			setup_FGResults();
			gb_DGVResult.Visible = true;
			btn__SaveTest.Text = "Update";
			btn__SaveTest.Visible = true;
			tb_TestName.Focus();
			initialize = false;
			mTestDirty = false;
		}

		/// <summary>
		/// Runs when focus leaves the test group. Invalid fields stop it here. A missing test is
		/// created as a NORMAL_TEST. A NEW test just takes the code and fields. An UNCHANGED test
		/// becomes MODIFIED if its name, volume, container, confidential or no-report value differs
		/// from the controls.
		/// </summary>
		private void GB_Test_Leave(object sender, EventArgs e) {
			string errors = verifyTestFields();
			if (errors != string.Empty) {
				lbl_TestError.Text = errors;
				lbl_TestError.ForeColor = Color.Red;
				lbl_TestError.Visible = true;
				nud_Volume.Focus();
				return;
			} else {
				lbl_TestError.Visible = false;
				lbl_TestError.Text = "";
			};
			if (thistestdata == null) {
				thistestdata = new TestData();
				thistestdata.ts_type = (int)TestType.NORMAL_TEST;
			}
			// For a NEW test the code is copied here and again in setTestItems; the early return
			// skips the comparison below.
			if (thistestdata.status == eStatus.NEW) {
				thistestdata.ts_code = tb_TestCode.Text;
				setTestItems();
				return;
			} else if (thistestdata.status == eStatus.UNCHANGED) {
				// See if anything is different
				if (thistestdata.ts_name != tb_TestName.Text || thistestdata.ts_volume != nud_Volume.Value || thistestdata.ts_primarycontainer != mcb_containers.SelectedValue as int? ||
					 thistestdata.ts_confidential != ck_confidential.Checked || thistestdata.ts_noreport != ckb_NoReport.Checked) {
					thistestdata.status = eStatus.MODIFIED; // it is set to UNCH and something changed - reset it
				}
			}
			setTestItems();
		}

		/// <summary>
		/// Copies the controls into thistestdata. The code is taken only while the test is NEW, and
		/// a container with no selection is stored as null.
		/// </summary>
		private void setTestItems() {
			initialize = true;
			if (thistestdata.status == eStatus.NEW) {
				thistestdata.ts_code = tb_TestCode.Text;
			}
			thistestdata.ts_name = tb_TestName.Text;
			thistestdata.ts_volume = (decimal?)nud_Volume.Value;
			if (mcb_containers.SelectedIndex == -1) {
				thistestdata.ts_primarycontainer = (int?)null;
			} else {
				thistestdata.ts_primarycontainer = mcb_containers.SelectedValue as int?;
			}
			thistestdata.ts_confidential = ck_confidential.Checked;
			thistestdata.ts_noreport = ckb_NoReport.Checked;
			thistestdata.ts_note = tb_Note.Text;

			// Once it changes to "MODIFIED" make sure the results reflect it
			foreach (Results ers in thistestdata.resultsList) {
				if (ers.res.status == eStatus.MODIFIED && ers.status != eStatus.DELETED) {
					ers.status = eStatus.MODIFIED;
				}
			}
			initialize = false;
		}
	}
}
