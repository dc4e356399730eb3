/*
 * Drives several tabs of a setup control. The relationships tab lists medications and, on click,
 * shows a tree of parent drugs with their metabolites. The default-text tab loads message
 * templates from the "PainManagement" parameter set and saves them back. The detail-report tab
 * lists drug families whose metabolite report order can be edited and written back. Tab switches
 * pass through tabControl1_Selecting, which may ask before leaving a tab with unsaved edits and
 * then refills the tab being entered. Grid selections are tracked as row-index fields, with -1
 * meaning none, and shown by swapping the shared Selected and NotSelected styles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using Font = System.Drawing.Font;
using xLabShared;
using xLab.Enums;

namespace xLab
{
	public partial class cDsetup : UserControl, IControlInit
	{

		/// <summary>
		/// Rebuilds the medication list from relationships: column 0 holds pmed_idx, column 1 the
		/// shown name, and hidden column 2 the Relationship itself so the click handler can read
		/// its parents directly. The MouseDown handler is detached first and reattached last, so
		/// repeated calls leave one subscription on fg_Rmedications.
		/// </summary>
		private void initFgRmedications()
		{
			fg_Rmedications.MouseDown -= new MouseEventHandler(Fg_Rmedications_MouseDown);
			fg_Rmedications.Cols.Count = 3;
			fg_Rmedications.Rows.Count = 1;

			fg_Rmedications.Cols[0].Name = "idx";
			fg_Rmedications.Cols[1].Name = "Medication";
			fg_Rmedications.Cols[2].Name = "object";

			fg_Rmedications.Rows[0]["Medication"] = "Medication";

			fg_Rmedications.Cols[2].Visible = false;

			// These styles are kept in fields that fg_Class_MouseUp also applies to fg_Class rows,
			// so class-row highlighting uses the styles made here.
			csSelected = fg_Rmedications.Styles.Add("Selected");
			csSelected.BackColor = Color.Blue;
			csSelected.ForeColor = Color.White;
			csSelected.Font = new Font(Font, FontStyle.Bold);

			csNotSelected = fg_Rmedications.Styles.Add("NotSelected");
			csNotSelected.BackColor = Color.White;
			csNotSelected.ForeColor = Color.Black;
			csNotSelected.Font = new Font(Font, FontStyle.Bold);

			foreach(Relationship r in relationships)
			{
				fg_Rmedications.Rows.Add();
				fg_Rmedications.Rows[fg_Rmedications.Rows.Count-1]["Medication"] = r.pmed_name.Get();
				fg_Rmedications.Rows[fg_Rmedications.Rows.Count - 1]["idx"] = r.pmed_idx.Get();
				fg_Rmedications.Rows[fg_Rmedications.Rows.Count - 1]["object"] = r;
			}
			fg_Rmedications.AutoSizeCols();
			fg_Rmedications.MouseDown += new MouseEventHandler(Fg_Rmedications_MouseDown);
			fg_Tree.MouseDown += new MouseEventHandler(Fg_Tree_MouseDown);
		}

		/// <summary>
		/// A right-click on a data row outside column 0 whose Name cell (column 1) is non-empty
		/// passes every check, and the handler then does nothing further.
		/// </summary>
		private void Fg_Tree_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;
			int idxMouseRow = fg_Tree.MouseRow;
			int idxMouseCol = fg_Tree.MouseCol;

			if (idxMouseRow < 1)
				return;

			if (idxMouseCol == 0)
				return;

			String strStatus = Convert.ToString(fg_Tree.Rows[idxMouseRow][1]);
			if (String.IsNullOrEmpty(strStatus))
				return;

		}

		/// <summary>
		/// Row 0 is the header and MouseRow is -1 outside any row, so only clicks on data rows go
		/// on to change the selection and rebuild the tree.
		/// </summary>
		private void Fg_Rmedications_MouseDown(object sender, MouseEventArgs e)
		{
			int idxMouseRow = fg_Rmedications.MouseRow;

			if (idxMouseRow < 1 || idxMouseRow > fg_Rmedications.Rows.Count - 1)
				return;

			if (currentRelationshipRow != -1)
			{
				fg_Rmedications.Rows[currentRelationshipRow].Style = csNotSelected;
				currentRelationshipRow = -1;
			}
			currentRelationshipRow = idxMouseRow;

			// The idx cell is cast to int? so it compares with pmed_idx.Get(); if no relationship
			// matches, the selection is reset to -1 and the tree keeps its old content.
			currentRelationshipSelection = relationships.Find(r => r.pmed_idx.Get() == (int?)fg_Rmedications.Rows[currentRelationshipRow]["idx"]);
			if (currentRelationshipSelection == null)
			{
				currentRelationshipRow = -1;
				return;
			}

			fg_Rmedications.Rows[idxMouseRow].Style = csSelected;
			// The Relationship is read from the hidden object column of the same row that
			// currentRelationshipSelection was matched on.
			Relationship r1 = (Relationship)fg_Rmedications.Rows[currentRelationshipRow]["object"];
			tb_Rmedication.Text = fg_Rmedications.Rows[currentRelationshipRow]["Medication"].ToString();

			fg_Tree.AutoResize = true;
			fg_Tree.Tree.Style = TreeStyleFlags.Simple | TreeStyleFlags.Leaf;
			fg_Tree.Tree.Column = 0;

			// fill from relationship clsss
			fg_Tree.Cols.Fixed = 0;
			// Setting Rows.Count to 1 keeps only the header, so each click replaces the previous
			// tree; column 0 is the tree column holding parent codes.
			fg_Tree.Cols.Count = 5;
			fg_Tree.Rows.Count = 1;
			fg_Tree.Rows[0][0] = "Parent";
			fg_Tree.Rows[0][1] = "Name";
			fg_Tree.Rows[0][2] = "Class";
			fg_Tree.Rows[0][3] = "Metabolite";
			fg_Tree.Rows[0][4] = "Metabolite Name";

			foreach (Rparents p in r1.parents)
			{
				// Inserting at Rows.Count appends; each parent fills Parent, Name and Class and
				// becomes a level-0 node.
				fg_Tree.AddItem(new object[] { p.code, p.name, p.family }, fg_Tree.Rows.Count, 0);
				Row r = fg_Tree.Rows[fg_Tree.Rows.Count - 1];
				r.IsNode = true;
				C1.Win.C1FlexGrid.Node n = r.Node;
				n.Level = 0;

				foreach (Rmetabolites m in p.metabolites)
				{
					// Metabolite rows leave the first three columns null and fill only Metabolite
					// and Metabolite Name; as plain rows they sit under the preceding parent node
					// in the outline.
					fg_Tree.AddItem(new object[] { null, null, null, m.code, m.name });
					Row rm = fg_Tree.Rows[fg_Tree.Rows.Count-1];
					rm.IsNode = false;
				}
			}

			fg_Tree.Cols[0].AllowEditing = false;
			fg_Tree.Cols[1].AllowEditing = false;

			fg_Tree.Cols[2].TextAlign = TextAlignEnum.CenterCenter;
			fg_Tree.Cols[4].TextAlign = TextAlignEnum.CenterCenter;

			fg_Tree.AutoSizeCols();

			// Shows the outline to level 1, so the level-0 parents are expanded with their
			// metabolite rows visible.
			fg_Tree.Tree.Show(1);

			gb_MedRelationship.Visible = true;
		}

		/// <summary>
		/// Clears error marks and loads six templates from the "PainManagement" set, each shown as
		/// empty when its key is absent. parms stays in memory for btn_Default_Click to update and
		/// write back, so this load comes before any save.
		/// </summary>
		private void initDefaultText()
		{
			err.SetError(rtb_DefaultDetectionWindow, "");
			err.SetError(rtb_NoAna_Rx, "");
			err.SetError(rtb_NoRx_Ana, "");
			err.SetError(rtb_NoRx_Ana, "");


			parms = parmh.ReadParams("PainManagement");

			rtb_DefaultDetectionWindow.Clear();
			rtb_DefaultDetectionWindow.Text = parms.ParamString("DefaultDetectionWindow","");

			rtb_NoAna_Rx.Clear();
			rtb_NoAna_Rx.Text = parms.ParamString("NoAna_Rx", "");

			rtb_NoRx_Ana.Clear();
			rtb_NoRx_Ana.Text = parms.ParamString("NoRx_Ana", "");

			rtb_OutsideActiveHigh.Clear();
			rtb_OutsideActiveHigh.Text = parms.ParamString("OutsideActiveHigh", "");

			rtb_OutsideActiveLow.Clear();
			rtb_OutsideActiveLow.Text = parms.ParamString("OutsideActiveLow", "");

			rtb_AllMetabolitesNotDetected.Clear();
			rtb_AllMetabolitesNotDetected.Text = parms.ParamString("AllMetabolites", "");
		}

		/// <summary>
		/// All checks run before the early return, so every offending box gets its error mark at
		/// once. The first three templates may not contain [MEDICATION] or [ALLANALYTES]; the
		/// all-metabolites template may not contain [ANALYTE], [ACTIVELOW], [ACTIVEHIGH] or
		/// [INTERPRETATION]; the two outside-active templates are not checked. Example: "Stop
		/// [MEDICATION]" in the detection-window box marks that box, sets err_det, and nothing is
		/// saved.
		/// </summary>
		private void btn_Default_Click(object sender, EventArgs e)
		{
			err.SetError(rtb_DefaultDetectionWindow, "");
			err.SetError(rtb_NoAna_Rx, "");
			err.SetError(rtb_NoRx_Ana, "");
			err.SetError(rtb_NoRx_Ana, "");
			err.SetError(rtb_OutsideActiveHigh, "");
			err.SetError(rtb_OutsideActiveLow, "");

			bool err_det = false;

			if (rtb_DefaultDetectionWindow.Text.Contains("[MEDICATION]") || rtb_DefaultDetectionWindow.Text.Contains("[ALLANALYTES]"))
			{
				err.SetError(rtb_DefaultDetectionWindow, "Cannot contain the Key Words [MEDICATION] or [ALLANALYTES]");
				err_det = true;
			}

			if (rtb_NoAna_Rx.Text.Contains("[MEDICATION]") || rtb_NoAna_Rx.Text.Contains("[ALLANALYTES]"))
			{
				err.SetError(rtb_NoAna_Rx, "Cannot contain the Key Words [MEDICATION] or [ALLANALYTES]");
				err_det = true;
			}

			if (rtb_NoRx_Ana.Text.Contains("[MEDICATION]") || rtb_NoRx_Ana.Text.Contains("[ALLANALYTES]"))
			{
				err.SetError(rtb_NoRx_Ana, "Cannot contain the Key Words [MEDICATION] or [ALLANALYTES]");
				err_det = true;
			}

			if (rtb_AllMetabolitesNotDetected.Text.Contains("[ANALYTE]") || rtb_AllMetabolitesNotDetected.Text.Contains("[ACTIVELOW]") ||
				rtb_AllMetabolitesNotDetected.Text.Contains("[ACTIVEHIGH]") || rtb_AllMetabolitesNotDetected.Text.Contains("[INTERPRETATION]"))
			{
				err.SetError(rtb_AllMetabolitesNotDetected, "Cannot contain the Key Words [ANALYTE], [ACTIVELOW], [ACTIVEHIGH] or [INTERPRETATION]");
				err_det = true;
			}

			if (err_det)
				return;

			// Keys match those read in initDefaultText; note the not-detected box is stored under
			// "AllMetabolites".
			addOrUpdateParam("DefaultDetectionWindow", rtb_DefaultDetectionWindow.Text);
			addOrUpdateParam("NoAna_Rx", rtb_NoAna_Rx.Text);
			addOrUpdateParam("NoRx_Ana", rtb_NoRx_Ana.Text);
			addOrUpdateParam("AllMetabolites", rtb_AllMetabolitesNotDetected.Text);
			addOrUpdateParam("OutsideActiveHigh", rtb_OutsideActiveHigh.Text);
			addOrUpdateParam("OutsideActiveLow", rtb_OutsideActiveLow.Text);

			// The whole updated set is written back under the same section name it was read from.
			parmh.InsertOrReplaceParams(parms, "PainManagement");
		}

		/// <summary>
		/// Existing keys are overwritten through the indexer; only absent keys go through Add.
		/// </summary>
		private void addOrUpdateParam(String key, String value)
		{
			if (parms.ContainsKey(key))
			{
				parms[key] = value;
				return;
			}

			parms.Add(key, value);
		}

		/// <summary>
		/// Reloads all drug families into fg_Class and mirrors them into dtFamily. currentClassRow
		/// is reset because old row indexes lose meaning once the rows are rebuilt, and the MouseUp
		/// handler is detached while rows are added.
		/// </summary>
		private void fillFGClass()
		{
			fg_Class.MouseUp -= new MouseEventHandler(fg_Class_MouseUp);
			currentClassRow = -1;
			classList = new List<DrugFamily>();
			classList = pmh.readAllDrugFamilies();
			fg_Class.Rows.Count = 1;
			fg_Class.Cols.Count = 4;

			fg_Class.Cols[1].Name = "drgf_idx";
			fg_Class.Cols[2].Name = "drgf_name";
			fg_Class.Cols[3].Name = "drgf_order";

			fg_Class.Rows[0]["drgf_name"] = "Drug Family Name";
			fg_Class.Rows[0]["drgf_order"] = "Report Order";
			fg_Class.Cols[1].Visible = false;
			fg_Class.Cols["drgf_name"].AllowEditing = false;
			fg_Class.Cols["drgf_order"].AllowEditing = false;
			while (dtFamily.Rows.Count > 1) dtFamily.Rows.RemoveAt(1);

			// dtFamily keeps its first row; rows from index 1 on were removed above before this
			// refill.
			foreach (DrugFamily df in classList)
			{
				fg_Class.Rows.Add();
				fg_Class.Rows[fg_Class.Rows.Count - 1]["drgf_idx"] = df.drgf_idx.Get();
				fg_Class.Rows[fg_Class.Rows.Count - 1]["drgf_name"] = df.drgf_name.Get();
				// A null order is replaced by "0" on the DrugFamily object itself, so the grid,
				// dtFamily and classList all carry 0 for it.
				if (df.drgf_order.Get() == null)
					df.drgf_order.Set("0");
				fg_Class.Rows[fg_Class.Rows.Count - 1]["drgf_order"] = df.drgf_order.Get();

				DataRow dr = dtFamily.NewRow();
				dr["drgf_idx"] = df.drgf_idx.Get();
				dr["drgf_name"] = df.drgf_name.Get();
				dr["drgf_order"] = df.drgf_order.Get();
				dtFamily.Rows.Add(dr);
			}
			fg_Class.AutoSizeCols();
			fg_Class.MouseUp += new MouseEventHandler(fg_Class_MouseUp);
		}


		/// <summary>
		/// Restyles the previous row, highlights the clicked one, finds the family in classList by
		/// the row's drgf_idx converted to int, and lists that family's metabolites in fg_Results.
		/// </summary>
		private void fg_Class_MouseUp(object sender, MouseEventArgs e)
		{
			int idxMouseRow = fg_Class.MouseRow;

			if (idxMouseRow < 1 || idxMouseRow > fg_Class.Rows.Count - 1)
				return;

			if (currentClassRow != -1)
			{
				fg_Class.Rows[currentClassRow].Style = csNotSelected;
			}
			currentClassRow = idxMouseRow;

			fg_Class.Rows[currentClassRow].Style = csSelected;
			currentClassSelection = classList.Find(df => df.drgf_idx.Get() == Convert.ToInt32(fg_Class.Rows[currentClassRow]["drgf_idx"]));

			populateClassDetail(currentClassSelection);

			gb_Results.Visible = true;
		}

		/// <summary>
		/// Walks every data row of fg_Results. A row with DBNull idx has no drugorder record yet
		/// (from the LEFT JOIN) and is inserted only when an order was entered; other rows are
		/// reloaded by idx and rewritten with status UPDATE. Example: idx DBNull with order 3
		/// creates a record for the current class, that row's sdrug_idx and order 3; idx 12 reloads
		/// record 12 and stores the edited order.
		/// </summary>
		private void btn_MetaboliteOrderUpdate_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			for (int i = 1; i < fg_Results.Rows.Count; i++) // doing an update every time or if no id insert
			{
				//create new row
				if (fg_Results.Rows[i]["idx"] == DBNull.Value)
				{
					//insert
					if (fg_Results.Rows[i]["order"] == null || fg_Results.Rows[i]["order"] == DBNull.Value)
						continue;
					// Rows with no order value were skipped above, so only entered orders create
					// new records.
					DrugOrder drugO = new DrugOrder
					{
						class_idx = currentClassSelection._drgf_idx.Value,
						metabolite_idx = (int)fg_Results.Rows[i]["sdrug_idx"],
						order = (int)fg_Results.Rows[i]["order"]
					};
					pmh.writeDrugOrder(drugO);
				}
				else
				{
					//update
					DrugOrder drugO = pmh.readDrugOrder((int)fg_Results.Rows[i]["idx"]);
					drugO.order = (int)fg_Results.Rows[i]["order"];
					drugO.status = eStatus.UPDATE;
					pmh.writeDrugOrder(drugO);
				}
			}
			gb_Results.Visible = false;
			Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// Lists metabolites of every medication in the family together with any drugorder row this
		/// family holds for them; sdrug_idx IS NOT NULL drops medications without a metabolite.
		/// DISTINCT collapses a metabolite reached through several medications of the family into
		/// one row.
		/// </summary>
		private void populateClassDetail(DrugFamily drugClass)
		{
			PatientHelper ph = new PatientHelper();
			string query = "SELECT DISTINCT idx, `order`, rs_name, " +
							 "                       sdrug_order, sdrug_idx, " +
							 "                       class_idx " +
							 "FROM Medication " +
							 "LEFT JOIN xmedtomet ON med = pmed_idx " +
							 "LEFT JOIN drugstatic ON sdrug_idx = met " +
							 "LEFT JOIN (  " +
							 "           SELECT idx, class_idx, Metabolite_idx,`order` " +
							 "           FROM drugorder " +
							$"          WHERE class_idx = {drugClass.drgf_idx.Get()} " +
							 "          ) b ON b.Metabolite_idx = sdrug_idx " +
							 "LEFT JOIN resultstatic ON rs_id = sdrug_rsid " +
							$"WHERE pmed_class = {drugClass.drgf_idx.Get()} " +
							 "AND sdrug_idx IS NOT NULL " +
                             "ORDER BY `order` DESC ";

			DataTable dt = ph.genericDtQuery(query);

			// Hidden idx and class_idx carry the drugorder key, which the update button uses to
			// choose between insert and update.
			fg_Results.Cols.Count = 5;
			fg_Results.Rows.Count = 1;

			fg_Results.Cols[0].Name = "sdrug_idx";
			fg_Results.Cols[1].Name = "mName";
			fg_Results.Cols[2].Name = "order";
			fg_Results.Cols[3].Name = "idx";
			fg_Results.Cols[4].Name = "class_idx";

			fg_Results.Rows[0]["mName"] = "Metabolite";
			fg_Results.Rows[0]["order"] = "Order";

			fg_Results.Cols["mName"].AllowEditing = false;
			fg_Results.Cols["idx"].Visible = false;
			fg_Results.Cols["class_idx"].Visible = false;
			// Typing the order column as int makes edited cells hold integers.
			fg_Results.Cols["order"].DataType = typeof(int);

			foreach (DataRow dr in dt.Rows)
			{
				fg_Results.Rows.Add();
				fg_Results.Rows[fg_Results.Rows.Count - 1]["sdrug_idx"] = dr["sdrug_idx"];
				fg_Results.Rows[fg_Results.Rows.Count - 1]["mName"] = dr["rs_name"];
				fg_Results.Rows[fg_Results.Rows.Count - 1]["order"] = dr["order"];
				fg_Results.Rows[fg_Results.Rows.Count - 1]["idx"] = dr["idx"];
				fg_Results.Rows[fg_Results.Rows.Count - 1]["class_idx"] = dr["class_idx"];
			}
			fg_Results.AutoSizeCols();
			// Row 1 exists only when the query returned data, so the order cell is preselected
			// only then.
			if (dt.Rows.Count > 0)
				fg_Results.Select(1, fg_Results.Cols.IndexOf("order"));
			// The grid sort ascending on order replaces the DESC order of the query result.
			fg_Results.Sort( SortFlags.Ascending,fg_Results.Cols.IndexOf("order"));
		}

		/// <summary>
		/// Skipped while initialize is set or before any tab was recorded. Leaving the family, drug
		/// or medication tab with its changed flag set asks first; a No answer cancels the switch,
		/// otherwise that tab is cleared. The tab being entered is then filled; relationships and
		/// detail-report have no change check when left.
		/// </summary>
		private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (initialize)
				return;

			if (currentTabPage == null)
				return;

			switch (currentTabPage.Name)
			{
				case "tab_DrugFamily":
					if (familyChanged)
						e.Cancel = askChange("Drug Family");
					if (e.Cancel)
						return;
					clearDrugFamily();
					break;
				case "tab_Drugs":
					if (drugsChanged)
						e.Cancel = askChange("Drug (Analyte)");
					if (e.Cancel)
						return;
					clearDrug();
					break;
				case "tab_Medications":
					if (medicationChanged)
						e.Cancel = askChange("Medication");
					if (e.Cancel)
						return;
					clearMedications();
					break;
			}

			switch (e.TabPage.Name)
			{
				case "tab_DrugFamily":
					Cursor.Current = Cursors.WaitCursor;
					fillFGFamily();
					Cursor.Current = Cursors.Default;
					break;
				case "tab_Drugs":
					fillFGDrugs();
					break;
				case "tab_Medications":
					fillFGMedications();
					break;
				case "tab_Relationships":
					initRelationships();
					break;
				case "tab_DetailReport":
					fillFGClass();
					break;
			}
		}

		/// <summary>
		/// Returns true when the user answers No, meaning keep the edits, which the caller uses
		/// directly as e.Cancel.
		/// </summary>
		private Boolean askChange(string tabname)
		{
			if (MessageBox.Show(string.Format("{0} has been changed, discard changes?", tabname), "Warning", MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Selected fires after a switch completes, so currentTabPage is the page that Selecting
		/// treats as being left next time.
		/// </summary>
		private void tabControl1_Selected(object sender, TabControlEventArgs e)
		{
			if (initialize)
				return;
			currentTabPage = e.TabPage;
		}

		/// <summary>
		/// Routes the menu save to the current tab's save button, only when that tab's detail group
		/// is visible.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (currentTabPage == null)
				return;
			switch (currentTabPage.Name)
			{
				case "tab_Drugs":
					if (gb_detail.Visible)
						btn_DrugSaveUpdate_Click(sender, e);
					break;

				case "tab_DrugFamily":
					if (gb_DrugFamilyDetail.Visible)
						btn_familySaveUpdate_Click(sender, e);
					break;

				case "tab_Medications":
					if (gb_Medication.Visible)
						btn_SaveMedications_Click(sender, e);
					break;
			}
		}

		/// <summary>
		/// F3 opens a picker over resultstatic rows of the two double result types, narrowed to
		/// codes starting with the typed text when any was typed; the text is escaped before it
		/// goes into the LIKE pattern. Picking a row fills code and name, errors are logged, and
		/// the helper is disconnected in finally.
		/// </summary>
		private void tb_Code_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3)
			{
				MySQLHelper myhelper = null;

				try
				{
					myhelper = new MySQLHelper();
					String strQuery = "Select rs_code AS Code, rs_name AS Name FROM resultstatic ";

					if (tb_Code.Text != string.Empty)
						strQuery = strQuery + string.Format("Where rs_code Like '{0}%' And rs_type IN ({1},{2})",
						                                    MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_Code.Text), (int)resultstatic.enmResultType.METABOLITE_DOUBLE, (int)resultstatic.enmResultType.DRUG_DOUBLE);
					else
						strQuery = strQuery + string.Format("Where rs_type IN ({0},{1})", (int)resultstatic.enmResultType.METABOLITE_DOUBLE, (int)resultstatic.enmResultType.DRUG_DOUBLE);
					strQuery += " Order By rs_code";

					FindPopUp f = new FindPopUp(strQuery, "Select Result", tb_Code);
					f.ShowDialog(this);

					if (f.Selected != null)
					{
						tb_Code.Text = f.Selected["Code"].ToString();
						tb_Name.Text = f.Selected["Name"].ToString();
					}

				}
				catch (Exception ex)
				{
					logger.logEvnt(xLogger.ErrorType.ERR, "DrugSetup", ex.Message.ToString());
				}
				finally
				{
					if (myhelper != null)
						myhelper.Disconnect();
				}
			}
		}

		/// <summary>
		/// Empty codes are not checked. The exact-code query runs with errors only logged, then
		/// drugCodeExists decides whether the name is cleared; e.Cancel is never set, so focus can
		/// always leave the box.
		/// </summary>
		private void tb_Code_Validating(object sender, CancelEventArgs e)
		{
			if (tb_Code.Text == string.Empty)
			{
				return;
			}

			MySQLHelper myhelper = null;
			DataTable dt = new DataTable();

			try
			{
				myhelper = new MySQLHelper();
				string strQuery =
					string.Format("Select * from resultstatic Where rs_code='{0}' And rs_type IN ({1},{2})", MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_Code.Text), (int)resultstatic.enmResultType.METABOLITE_DOUBLE, (int)resultstatic.enmResultType.DRUG_DOUBLE);
				dt = myhelper.dtQuery(strQuery);
			}
			catch (Exception ex)
			{
				logger.logEvnt(xLogger.ErrorType.ERR, "DrugSetup", ex.Message.ToString());
			}
			finally
			{
				if (myhelper != null)
					myhelper.Disconnect();
			}

			if (!drugCodeExists())
				tb_Name.Text = string.Empty;
		}
	}
}
