using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using xLabShared;
using xLab.Enums;
using MySql.Data.MySqlClient;

#region Using Directives
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
#endregion

namespace CommonLib
{
    /// <summary>
    /// A borderless picker that edits the caller's list of DOCSELECT entries in place and marks
    /// each one as added, removed or unchanged.
    /// </summary>
    public class PhysicianSelector : Form
    {
        private System.Collections.Generic.List<DOCSELECT> CurrentSelected;
        private CellStyle csSelected, csNotSelected;
        private IContainer components = null;
        private C1FlexGrid fg_Docs;
        private Button btn_Accept;
        private Button btn_Cancle;

        private List<DOCSELECT> docs { get; set; }
        // The caller's PhysicianDtos, when it passed those.
        private IList callerDocs;

        /// <summary>The caller's list after the choice: its DOCSELECTs (after Cancel, a copy of them as they were), or its PhysicianDtos.</summary>
        public dynamic SelectedDocs { get { return callerDocs ?? (object)docs; } }
        private Control caller { get; set; }

        xLogger logger = xLogger.Instance;


        public PhysicianSelector(List<DOCSELECT> ThisDoc, Control Caller)
        {
            InitializeComponent();
            this.CurrentSelected = ThisDoc.Select(d => new DOCSELECT { doc_id = d.doc_id, doc_name = d.doc_name, status = d.status }).ToList();
            this.docs = ThisDoc;
            caller = Caller;
        }

        /// <summary>
        /// The same picker for callers holding the newer PhysicianDtos; on closing, their status,
        /// the physicians added and the ones taken out again are carried into that list.
        /// </summary>
        public PhysicianSelector(IList ThisDoc, Control Caller)
            : this(ThisDoc.Cast<dynamic>().Select(d => new DOCSELECT { doc_id = d.doc_id, doc_name = d.fullName, status = d.Status }).ToList(), Caller)
        {
            callerDocs = ThisDoc;
            FormClosed += (s, e) => toCallerDocs();
        }

        private void toCallerDocs()
        {
            foreach (dynamic dto in callerDocs.Cast<object>().ToList())
                if (!docs.Exists(d => d.doc_id == dto.doc_id))
                    callerDocs.Remove(dto);
            foreach (DOCSELECT ds in docs)
            {
                dynamic dto = callerDocs.Cast<dynamic>().FirstOrDefault(d => d.doc_id == ds.doc_id);
                if (dto == null)
                {
                    dto = Activator.CreateInstance(callerDocs.GetType().GetGenericArguments()[0]);
                    dto.doc_id = ds.doc_id;
                    dto.fullName = ds.doc_name;
                    callerDocs.Add(dto);
                }
                dto.Status = ds.status;
            }
        }

        private void PhysicianSelector_Load(object sender, EventArgs e)
        {
            // The form has no border and is placed over the top-left corner of the calling
            // control, so it opens as a drop-down.
            this.Location = caller.PointToScreen(new Point(0, 0));
        }

        private void PhysicianSelector_Shown(object sender, EventArgs e)
        {

            MySQLHelper sql = null;

            DataTable dt = new DataTable();  

            string strSql = string.Empty;

            try
            {
                sql = new MySQLHelper();

                strSql = "Select doc_id,doc_code As 'Code',CONCAT_WS(' ',doc_fname,doc_lname,doc_middlename) As 'Name' from physicians Order By doc_lname";

                dt = sql.dtQuery(strSql);

            }
            catch (Exception ex)
            {
                // If the query fails, the error is only logged and the grid gets an empty table
                // with the query's columns, which the set-up below looks up.
                logger.logEvnt(xLogger.ErrorType.NRM, "DocSelect", ex.Message.ToString());
                dt.Columns.Add("doc_id");
                dt.Columns.Add("Code");
                dt.Columns.Add("Name");
            }
            finally
            {
                if (sql != null)
                    sql.Disconnect();
            }

            #region Set up the grids
            //add row select styles so that we will show selected items
            csSelected = fg_Docs.Styles.Add("Selected");
            csNotSelected = fg_Docs.Styles.Add("NotSelected");
            csSelected.BackColor = Color.DarkBlue;
            csSelected.ForeColor = Color.White;
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;

            //fill the grid with the data
            fg_Docs.DataSource = dt;

            //hide settings and other settings
            fg_Docs.Cols["doc_id"].Visible = false;
            fg_Docs.ExtendLastCol = true;

            //set up the grid highlighting
            //loop through the rows and showhow many are NotSelected and Selected, Make sure we do not iterate the grid row collection header (index =0)
            for (int x = 1; x < fg_Docs.Rows.Count; x++)
                fg_Docs.Rows[x].Style = csNotSelected;
            foreach (DOCSELECT ds in docs)
            {
                if (ds.status != eStatus.REMOVE)
                {
                    // Searches column 1, the first bound column, which holds doc_id from the
                    // query. Rows are only found for ids that came back from the physicians table.
                    int rw = fg_Docs.FindRow(ds.doc_id, 1, 1, true);
                    if (rw != -1)
                        fg_Docs.Rows[rw].Style = csSelected;
                }
            }
            #endregion

        }
        /// <summary>
        /// Selection toggles on mouse down instead of on a double click.
        /// </summary>
        private void fg_Docs_MouseDown(object sender, MouseEventArgs e)
        {
            //catch the down click so we dont have to double click
            int nRow = fg_Docs.Row;

            // Skips the header row and any position outside the data rows.
            if (nRow < 1 || nRow > fg_Docs.Rows.Count - 1)
                return;
            // The row style's name is what marks a row as selected, so it must match the name
            // given to Styles.Add.
            if (fg_Docs.Rows[nRow].Style.Name == "NotSelected")
            {
                //row is not selected, lets move it forward
                fg_Docs.Rows[nRow].Style = csSelected;

                //update the add/remove list
                DOCSELECT ds = docs.Find(d => d.doc_id == Convert.ToInt32(fg_Docs.Rows[nRow]["doc_id"]));
                if (ds == null)
                {
                    //add the user
                    DOCSELECT newus = new DOCSELECT();

                    newus.doc_id = Convert.ToInt32(fg_Docs.Rows[nRow]["doc_id"]);
                    newus.doc_name = fg_Docs.Rows[nRow]["Name"].ToString();
                    docs.Add(newus);
                }
                else if (ds.status == eStatus.REMOVE)
                {
                    ds.status = eStatus.NONE;
                }
            }
            else
            {
                //remove the user
                fg_Docs.Rows[nRow].Style = csNotSelected;

                //row is selected so we need to remove it from selected lst and put it in the removal list
                DOCSELECT ds = docs.Find(d => d.doc_id == Convert.ToInt32(fg_Docs.Rows[nRow]["doc_id"]));
                if (ds == null)
                {
                    return;
                }
                else if (ds.status == eStatus.ADD)
                {
                    docs.Remove(ds);
                }
                else
                    ds.status = eStatus.REMOVE;
            }
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            docs = CurrentSelected;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fg_Docs = new C1FlexGrid();
            this.btn_Accept = new Button();
            this.btn_Cancle = new Button();
            ((ISupportInitialize)(this.fg_Docs)).BeginInit();
            this.SuspendLayout();
            // 
            // fg_Docs
            // 
            this.fg_Docs.AllowEditing = false;
            this.fg_Docs.AllowFiltering = true;
            this.fg_Docs.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Docs.Location = new Point(12, 78);
            this.fg_Docs.Name = "fg_Docs";
            this.fg_Docs.Rows.DefaultSize = 19;
            this.fg_Docs.Size = new Size(388, 150);
            this.fg_Docs.TabIndex = 0;
            this.fg_Docs.MouseDown += new MouseEventHandler(this.fg_Docs_MouseDown);
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new Point(325, 245);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new Size(75, 23);
            this.btn_Accept.TabIndex = 1;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.Location = new Point(12, 245);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new Size(81, 23);
            this.btn_Cancle.TabIndex = 2;
            this.btn_Cancle.Text = "Cancel";
            this.btn_Cancle.UseVisualStyleBackColor = true;
            this.btn_Cancle.Click += new EventHandler(this.btn_Cancle_Click);
            // 
            // PhysicianSelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 280);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.fg_Docs);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PhysicianSelector";
            this.Text = "PhysicianSelector";
            this.Load += new EventHandler(this.PhysicianSelector_Load);
            this.Shown += new EventHandler(this.PhysicianSelector_Shown);
            ((ISupportInitialize)(this.fg_Docs)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
