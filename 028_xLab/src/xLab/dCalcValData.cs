/*
 * Collects test values for each argument of a calculation. The constructor keeps a new list of the
 * caller's Varg items, and Shown builds one grid row per item below a header row, with hidden
 * columns for the stored value, result type and Varg type, and a visible display column. Entering
 * the display cell of a coded argument fills a side pick list from a fixed table or a database
 * query, and clicking a pick writes its code and text back. Typed entries are parsed in AfterEdit.
 * Done copies each row's stored value to the matching list item by position and clears cancel, and
 * the caller reads _list and cancel after the form closes.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using xLab.Common;
using prineTia.Framework;
using TestHelper = xLabShared.TestHelper;
using PatientHelper = xLabShared.PatientHelper;

namespace xLab
{
    public partial class dCalcValData : Form
    {
        #region variables
        /// <summary>
        /// Used to find a result's ID from its code and to get that result's decimal places.
        /// </summary>
        private TestHelper th;
        private PatientHelper ph;

        /// <summary>
        /// Grid row and column of the display cell last entered. The pick-list click writes into
        /// this cell, so EnterCell must have set it first.
        /// </summary>
        private int currentListRow;
        private int currentListCol;
        /// <summary>
        /// True from construction until Shown has built every row, so EnterCell ignores cell
        /// changes raised while rows are being added.
        /// </summary>
        private bool initialize;

        /// <summary>
        /// Kept in the same order as grid rows 1..n. Done writes grid row i into item i-1, so the
        /// order must not change while the form is open.
        /// </summary>
        public List<Varg> _list { get; set; }
        /// <summary>
        /// Starts true and becomes false only when Done passes its check for missing values.
        /// </summary>
        public bool cancel { get; set; }
        #endregion
        public dCalcValData(List<Varg> list)
        {
            InitializeComponent();
            this._list =new List<Varg>(list);  
            th = new TestHelper();
            cancel = true;
            ph = new PatientHelper();
            initialize = true;
        }

        private void dCalcValData_Shown(object sender, EventArgs e)
        {
            
            // Column 0 is left unnamed, followed by item, name, value, rtype, vtype and dispvalue.
            // Other code reaches these columns by name and also by the indexes 3, 4 and 5.
            fg_args.Cols.Count = 7;
            fg_args.Rows.Count = 1;
            fg_args.Cols[1].Name = "item";
            fg_args.Cols[2].Name = "name";
            fg_args.Cols[3].Name = "value";
            fg_args.Cols[4].Name = "rtype";
            fg_args.Cols[5].Name = "vtype";
            fg_args.Cols[6].Name = "dispvalue";
            
            // Only three captions are needed because value, rtype and vtype are hidden below.
            fg_args.Rows[0]["item"] = "Item";
            fg_args.Rows[0]["name"] = "Name";
            fg_args.Rows[0]["dispvalue"] = "Value";

            foreach (Varg v in _list)
            {
                // Each Varg becomes the next row, so grid row i holds _list[i-1]. The hidden value
                // column is not filled here. It is set only by a valid edit or a pick, and Done
                // rejects any row whose value is still null.
                fg_args.Rows.Add();
                fg_args.Rows[fg_args.Rows.Count - 1]["item"] = v.vDispItem;
                fg_args.Rows[fg_args.Rows.Count - 1]["name"] = v.vName;
                fg_args.Rows[fg_args.Rows.Count-1]["rtype"] = v.vResType;
                fg_args.Rows[fg_args.Rows.Count-1]["vtype"] = v.vType;
                fg_args.Rows[fg_args.Rows.Count-1]["dispvalue"] = v.vDispValue;
                
            }
            fg_args.Cols[4].Visible = false;
            fg_args.Cols[5].Visible = false;
            fg_args.Cols[3].Visible = false;
            // After this, dispvalue is the only visible column that can be edited.
            fg_args.Cols[1].AllowEditing = false;
            fg_args.Cols[2].AllowEditing = false;
            fg_args.ExtendLastCol = true;
            fg_args.AutoSizeCols();
            // Cleared last so that EnterCell starts reacting only once all rows exist.
            initialize = false;
        }

        /// <summary>
        /// Turns typed display text into the stored value in the hidden value column. Edits in any
        /// other column are ignored.
        /// </summary>
        private void fg_args_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Col != fg_args.Cols.IndexOf("dispvalue"))
                return;

            // Flag and Delta rows have no case here, so typed text in them sets no value; only a
            // pick fills them.
            switch ((VargType)fg_args.Rows[e.Row]["vtype"])
            {
                case VargType.Results:
                    // The helper gets the typed text and the decimal places of the result whose
                    // code is in the name column. When the text is not a number, notNumber is set.
                    numericResult n = TestHelper.returnNumericResult(fg_args.Rows[e.Row][e.Col].ToString(),th.returnDP(th.returnResultIDByCode(fg_args.Rows[e.Row]["name"].ToString())));
                    if (n.notNumber)
                    {
                        MessageBox.Show("You entered a non-numeric value for a numeric result");
                        // Returning here leaves value as it was before this edit.
                        e.Cancel = true;
                        return;
                    }
                    fg_args.Rows[e.Row]["value"] = n.dResult;
                    break;
                // Patient names that are not listed in this switch, such as Sex or Race, get a
                // value only through the pick list.
                case VargType.Patient:
                    string s = fg_args.Rows[e.Row]["name"].ToString();
                    int a;
                    decimal dob;
                    switch(s)
                    {
                        // A bad Age, Weight, Height or DOB shows a message, but the edit stands and
                        // value keeps its earlier content.
                        case "Age":
                            // Only whole numbers pass: "42" stores 42, while "42.5" fails and
                            // shows the message.
                            if (int.TryParse(fg_args.Rows[e.Row][e.Col].ToString(), out a))
                            {
                                fg_args.Rows[e.Row]["value"] = a;

                            }
                            else
                                MessageBox.Show(string.Format("Not a valid value for {0}", fg_args.Rows[e.Row]["name"].ToString()));
                            break;
                        case "Weight":
                        case "Height":
                            // Decimals are accepted and parsed with the current culture, so "70.5"
                            // stores 70.5 where the decimal point is a period.
                            if (decimal.TryParse(fg_args.Rows[e.Row][e.Col].ToString(), out dob))
                            {
                                fg_args.Rows[e.Row]["value"] = dob;
                                
                            }
                            else
                                MessageBox.Show(string.Format("Not a valid value for {0}", fg_args.Rows[e.Row]["name"].ToString()));
                            break;
                        // A DOB is kept as the patient's DOB is given to a calculation: the date
                        // as text in the product's date format. Any other name not listed here
                        // leaves value unchanged.
                        case "DOB":
                            DateTime? date = fg_args.Rows[e.Row][e.Col].ToString().ToDateTime(QSCommonEnv.DateTimeFormat);
                            if (date != null)
                                fg_args.Rows[e.Row]["value"] = date.ToDate(QSCommonEnv.DateTimeFormat);
                            else
                                MessageBox.Show(string.Format("Not a valid value for {0}", fg_args.Rows[e.Row]["name"].ToString()));
                            break;
                        
                    }
                    break;
            }

        }
    
        /// <summary>
        /// Runs each time the user moves to a cell. For the display cell of a data row, it either
        /// fills and shows the pick list or hides it.
        /// </summary>
        private void fg_args_EnterCell(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string q = string.Empty;

            int row = fg_args.Row;
            int col = fg_args.Col;

            // Skips the header row and the cell moves made while Shown builds the grid.
            if (row < 1 || initialize)
                return;

            if (col != fg_args.Cols.IndexOf("dispvalue"))
                return;

            // Stored before the switch so a later click in the pick list writes into this row even
            // after focus has moved to the other grid.
            currentListCol = col;
            currentListRow = row;

            switch((VargType)fg_args.Rows[row]["vtype"])
            {
                case VargType.Patient:
                    switch(fg_args.Rows[row]["name"].ToString())
                    {
                        // Every pick-list table has four columns: stored value, shown code,
                        // description and display text. setupAlpha and the click handler read
                        // these by position.
                        case "Sex":
                            dt.Columns.Add("id",typeof(string));
                            dt.Columns.Add("Sex", typeof(string));
                            dt.Columns.Add("Description", typeof(string));
                            dt.Columns.Add("disp", typeof(string));
                            dt.Rows.Add(new object[] { "M", "M", "Male", "Male" });
                            dt.Rows.Add(new object[] { "F", "F", "Female", "Female" });
                            dt.Rows.Add(new object[] { "U", "U", "Unspecified", "Unspecified" });
                            setupAlpha(dt);
                            break;
                        case "Race":
                            // Race, doctor and location choices come from the database in the same
                            // four-column layout.
                            q = string.Format("Select sr_code, sr_code as Code, sr_desc as Description, sr_desc From racestatic Where sr_type = {0}", 0);
                            setupAlpha(ph.genericDtQuery(q));
                            break;
                        case "OrdDoc":
                            q = "Select doc_id, doc_code as 'Code', CONCAT (doc_lname,' ',doc_fname) as Description, CONCAT (doc_lname,' ',doc_fname) From Physicians ";
                            setupAlpha(ph.genericDtQuery(q));
                            break;
                        case "OrdLoc":
                            q = "Select loc_id, loc_code as 'Code', loc_name as Description, loc_name From locations";
                            setupAlpha(ph.genericDtQuery(q));
                            break;
                        // The first column is bool here, so picking an entry stores true or false
                        // as the value.
                        case "Fasting":
                            dt.Columns.Add("id", typeof(bool));
                            dt.Columns.Add("cODE",typeof(string));
                            dt.Columns.Add("Description",typeof(string));
                            dt.Columns.Add("Dummy",typeof(string));
                            dt.Rows.Add(new object[] { true, "T", "Fasting","Fasting"});
                            dt.Rows.Add(new object[] { false, "F", "Not Fasting","Not Fasting" });
                            setupAlpha(dt);
                            break;

                        // Any other patient name, such as Age, Weight, Height or DOB, is typed in,
                        // so the pick list is hidden.
                        default:
                            disableGB();
                            break;
                        }
                    break;
                // Flag and Delta rows offer the same list of flags.
                case VargType.Flag:
                    q = "Select rfs_code, rfs_disp as 'Code', rfs_description as Description, rfs_disp From flagstatic";
                    setupAlpha(ph.genericDtQuery(q));
                    break;
                case VargType.Delta:
                    q = "Select rfs_code, rfs_disp as 'Code', rfs_description as Description, rfs_disp From flagstatic";
                    setupAlpha(ph.genericDtQuery(q));
                    break;
                case VargType.Results:
                    string type=fg_args.Rows[row]["rtype"].ToString();
                    switch(type)
                    {
                        // Result types N, D and C are typed and parsed in AfterEdit, so no pick
                        // list is shown.
                        case "N":
                        case "D":
                        case "C":
                            disableGB();
                            return;
                        // The first column selected is ars_desc, so the value stored for an alpha
                        // result is its description text, not its code.
                        case "A":
                            q = string.Format("Select ars_desc,ars_code as 'Code' ,ars_desc as 'Description', ars_desc From xrsars Left Join alpharesultstatic On ars_id=x_arsid Where x_rsid={0} Order By ars_desc", th.returnResultIDByCode(fg_args.Rows[row]["name"].ToString()));
                            setupAlpha(ph.genericDtQuery(q));
                            break;
                        // Fixed choices in which all four columns hold the same word, so Negative
                        // or Positive is both stored and shown.
                        case "TH":
                            DataTable n = new DataTable();
                            n.Columns.Add("value", typeof(string));
                            n.Columns.Add("Code", typeof(string));
                            n.Columns.Add("Description", typeof(string));
                            n.Columns.Add("Result", typeof(string));
                            DataRow r = n.NewRow();
                            r["value"] = "Negative";
                            r["Code"] = "Negative";
                            r["Description"] = "Negative";
                            r["Result"] = "Negative";
                            n.Rows.Add(r);
                            r = n.NewRow();
                            r["value"] = "Positive";
                            r["Code"] = "Positive";
                            r["Description"] = "Positive";
                            r["Result"] = "Positive";
                            n.Rows.Add(r);
                            setupAlpha(n);
                            break;


                    }
                    break;
                default:
                    return;
            }

        }

        /// <summary>
        /// Binds a four-column table to the pick list. The click handler reads grid columns 1 and 4
        /// as the table's first and last columns, and this method hides both so only the code and
        /// description show.
        /// </summary>
        private void setupAlpha(DataTable dt)
        {
            // An empty table unbinds the pick list but leaves the group box shown or hidden as it
            // was.
            if (dt.Rows.Count == 0)
            {
                fg_AlphaResult.DataSource = null; 
                return;
            }

            fg_AlphaResult.DataSource = dt;
            fg_AlphaResult.Cols[1].Visible = false;
            fg_AlphaResult.Cols[4].Visible = false;
            fg_AlphaResult.ExtendLastCol= true;
            gb_AlphaResults.Visible = true;
            fg_AlphaResult.AutoSizeCols();
        }

        private void disableGB()
        {
            gb_AlphaResults.Visible = false;
        }

        /// <summary>
        /// A click on a pick-list data row copies its stored value and its display text into the
        /// argument row remembered by EnterCell, then selects that row's display cell again.
        /// </summary>
        private void fg_AlphaResult_MouseUp(object sender, MouseEventArgs e)
        {
            int row = fg_AlphaResult.MouseRow;

            // Row 0 is the pick list's header, and a click outside any row gives a negative row,
            // so both are ignored.
            if (row < 1)
                return;
            fg_args.Rows[currentListRow]["value"] = fg_AlphaResult.Rows[row][1];
            fg_args.Rows[currentListRow]["dispvalue"] = fg_AlphaResult.Rows[row][4];
            fg_args.Select(currentListRow, currentListCol, true);
        }

        /// <summary>
        /// Walks the grid, skipping header row 0, and writes each row's value into _list[i-1]. At
        /// the first row with no value, it names that row and returns, leaving the form open and
        /// cancel true. Rows before that one have already been written to the list.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            int i = 0;
            fg_args.Select(0, 0);
            foreach(Row r in fg_args.Rows)
            {
                if(i==0)
                {
                    i++;
                    continue;
                }

                // A display text that was shown from the start but never edited or picked still
                // counts as missing here.
                if (r["value"] == null)
                {
                    MessageBox.Show(string.Format("You have not entered a Value for all {0}", fg_args.Rows[i]["name"]));
                    return;
                }
                _list[i - 1].vValue = r["value"];


                i++;
            }
            cancel = false;
            this.Close();
        }

        /// <summary>
        /// Closes with cancel true, which tells the caller that no test values were supplied.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            cancel = true;
            this.Close();
        }
    }
}
