/*
 * Shows the icd table's codes and descriptions in an editable grid, tracks unsaved edits and
 * writes them back on Save. InitControl loads the rows into dtICD9, which the grid binds to, so
 * grid edits change the DataTable's row states. The edit handlers set mDirty and reject duplicate
 * codes, and the save handler turns Deleted, Modified and Added rows into SQL before accepting the
 * changes. isDirty lets a host ask before leaving, and may run the same save.
 */
using System;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using CommonLib;
using System.Drawing;
using MySql.Data.MySqlClient;

using xLabShared;


namespace xLab
{

    public partial class cICD9 : UserControl, IControlInit
    {
        /// <summary>
        /// The handlers read a row's stored code from its grid cell, and treat any grid row past
        /// Rows.Count as the grid's new-row line.
        /// </summary>
        private DataTable dtICD9;
        /// <summary>
        /// Set by any completed cell edit and cleared after loading or a successful save; isDirty
        /// reads it.
        /// </summary>
        private bool mDirty;

        xLogger logger = xLogger.Instance;

        public cICD9 ()
        {
            InitializeComponent();
        }

        #region IControlInit Members

        /// <summary>
        /// Must run before any edit or save, since fillfgICD9 creates the dtICD9 that the handlers
        /// use.
        /// </summary>
        public void InitControl ()
        {
            MenuColors.SetScreenToolStrip( menuStrip1 );
            BackColor=Color.Transparent;

            fillfgICD9();
            mDirty=false;
        }

        #endregion

        /// <summary>
        /// Returns true only when the user cancels, meaning the caller should stay; No discards the
        /// edits and returns false.
        /// </summary>
        public bool isDirty ()
        {
            if ( !mDirty ) 
                return false;

            MsgBoxExit msgbox = new MsgBoxExit();

            msgbox.ShowDialog();

            switch ( msgbox.DialogResult )
            {
                case DialogResult.Cancel: return true;
                case DialogResult.No: return false;
                // Yes saves and then falls through to return false whether or not the save
                // succeeded; any other dialog result also returns false.
                case DialogResult.Yes: saveToolStripMenuItem_Click( this, EventArgs.Empty ); break;
            }

            return false;
        }

        private void fillfgICD9 ()
        {
            // A query failure is only logged, leaving dtICD9 as this empty table, so the grid
            // binds with no columns.
            dtICD9=new DataTable();

            string sqlStmt="Select icd_code as Code, icd_desc as Description From icd";

            MySQLHelper mySQLHelper = null;

            try
            {
                mySQLHelper=new MySQLHelper();
                dtICD9=mySQLHelper.dtQuery( sqlStmt );
            }

            catch ( Exception ex )
            {
                logger.logEvnt( xLogger.ErrorType.Error, "cICD9", ex.Message.ToString() );
            }
            finally
            {
                if ( mySQLHelper != null )
                    mySQLHelper.Disconnect();
            }
            fg_icd.AutoResize=true;
            fg_icd.DataSource=dtICD9;
            fg_icd.KeyActionTab=KeyActionEnum.MoveAcross;
            fg_icd.KeyActionEnter=KeyActionEnum.MoveAcross;
            // Guards the empty-table case, where no Description column exists.
            if ( fg_icd.Cols.IndexOf("Description") >= 0 )
                fg_icd.Cols["Description"].Width=850;
            fg_icd.ExtendLastCol=true;  

        }

        private void fg_icd_BeforeEdit ( object sender, C1.Win.C1FlexGrid.RowColEventArgs e )
        {

            if ( e.Col != fg_icd.Cols.IndexOf("Code") )
                return;

            // With 3 table rows, grid rows 1 to 3 are existing codes and row 4 gets the add
            // message.
            if ( e.Row > dtICD9.Rows.Count )
            {
                lbl_Feedback.Text="Adding New ICD-9";
                lbl_Feedback.ForeColor=Color.Black;
                lbl_Feedback.Visible=true;
                return;
            }

            // Shows the code stored in the cell, not the text being typed.
            lbl_Feedback.Text=string.Format("Editing ICD-9 Code {0}", Convert.ToString( fg_icd[e.Row, "Code"] ) );
            lbl_Feedback.ForeColor=Color.Black;
            lbl_Feedback.Visible=true;

        }

        private void fg_icd_AfterEdit ( object sender, C1.Win.C1FlexGrid.RowColEventArgs e )
        {
            mDirty=true;
        }

        private void fg_icd_ValidateEdit ( object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e )
        {
            if ( e.Col != fg_icd.Cols.IndexOf("Code") )
                return;

            // Looks up the typed text among existing codes; doubling apostrophes keeps the filter
            // valid, so O'X becomes 'O''X'.
            DataRow[] dr = dtICD9.Select( string.Format("Code = '{0}'", ( fg_icd.Editor.Text ?? string.Empty ).Replace( "'", "''" ) ) );

            if ( e.Row > dtICD9.Rows.Count )
            {
                lbl_Feedback.Text="Adding New ICD-9";
                lbl_Feedback.ForeColor=Color.Black;
                lbl_Feedback.Visible=true;
            }


            // A match counts as a duplicate only if the typed text differs from this row's current
            // code, so retyping a row's own code passes.
            if ( dr.Length!=0 && fg_icd.Editor.Text != Convert.ToString( fg_icd[e.Row, "Code"] ) )
            {
                e.Cancel=true;

                lbl_Feedback.Text=string.Format("ICD-9 Code {0} is already defined", fg_icd.Editor.Text );
                lbl_Feedback.ForeColor=Color.Red;
                lbl_Feedback.Visible=true;

                // On the new-row line the editor is cleared; on an existing row it gets back the
                // stored code.
                if ( e.Row > dtICD9.Rows.Count )
                {
                    fg_icd.Editor.Text=string.Empty;
                    return;
                }

                fg_icd.Editor.Text=Convert.ToString( fg_icd[e.Row, "Code"] ); 
                return;
            }
        }

        private void saveToolStripMenuItem_Click ( object sender, EventArgs e )
        {
            // Moves the selection to a row other than the current one, row 2 when already on row
            // 1, before the changes are gathered.
            if ( fg_icd.Row != 1 )
                fg_icd.Select( 1,1 );
            else
                fg_icd.Select( 2,1 );

            lbl_Feedback.Text="Saving changes, this can take several seconds";
            lbl_Feedback.ForeColor=Color.Black;
            lbl_Feedback.Visible=true;

            Cursor.Current=Cursors.WaitCursor;

            // GetChanges returns null when no row is in that state, hence the null checks below.
            DataTable changedDt = dtICD9.GetChanges( DataRowState.Modified );
            DataTable addedDt = dtICD9.GetChanges( DataRowState.Added );
            DataTable deletedDt = dtICD9.GetChanges( DataRowState.Deleted );

            MySQLHelper mySQLHelper = null;

            try
            {
                mySQLHelper=new MySQLHelper();

                // Deletes run before updates and inserts, so a code removed and re-added in one
                // session is gone from the table before its insert.
                if ( deletedDt!=null )
                {
                    foreach ( DataRow dr in deletedDt.Rows )
                    {
                        // Deleted rows only expose their Original version, so the code is read
                        // from it.
                        mySQLHelper.command.Parameters.AddWithValue( "@code", dr["Code", DataRowVersion.Original].ToString() );
                        bool deleted = mySQLHelper.NonQuery( "Delete from icd Where icd_code = @code" );
                        // The helper's command is reused, so the parameter is cleared before the
                        // next row adds @code again.
                        mySQLHelper.command.Parameters.Clear();
                        if ( !deleted )
                            throw new Exception( "Delete failed: " + dr["Code", DataRowVersion.Original] );
                    }
                }

                if ( changedDt!=null )
                {
                    foreach ( DataRow dr in changedDt.Rows )
                    {
                        // The WHERE clause uses the original code so a renamed code still finds
                        // its stored row.
                        string updateStmt = string.Format("Update icd set icd_code='{0}', icd_desc='{1}' Where icd_code = '{2}'", MySqlHelper.EscapeString( dr["Code"].ToString() ), MySqlHelper.EscapeString( dr["Description"].ToString() ), MySqlHelper.EscapeString( dr["Code", DataRowVersion.Original].ToString() ) );
                        if ( !mySQLHelper.NonQuery( updateStmt ) )
                            throw new Exception( "Update failed: " + updateStmt );
                    }
                }

                if ( addedDt!=null )
                {
                    foreach ( DataRow dr in addedDt.Rows )
                    {
                        string insertStmt = string.Format("Insert into icd set icd_code='{0}', icd_desc='{1}'", MySqlHelper.EscapeString( dr["Code"].ToString() ), MySqlHelper.EscapeString( dr["Description"].ToString() ) );
                        // InsertQuery signals failure with a negative result.
                        if ( mySQLHelper.InsertQuery( insertStmt ) < 0 )
                            throw new Exception( "Insert failed: " + insertStmt );
                    }
                }
            }

            catch ( Exception ex )
            {
                // Statements already run are not undone here; the table keeps its pending row
                // states and mDirty stays set.
                logger.logEvnt( xLogger.ErrorType.Error, "cICD9", ex.Message.ToString() );
                lbl_Feedback.Text="Changes could not be saved";
                lbl_Feedback.ForeColor=Color.Red;
                Cursor.Current=Cursors.Arrow;
                return;
            }
            finally
            {
                if ( mySQLHelper != null )
                    mySQLHelper.Disconnect();
            }
            // Resets row states and drops deleted rows, so the next save sends only newer changes.
            dtICD9.AcceptChanges();
            lbl_Feedback.Text="Changes Saved";
            Cursor.Current=Cursors.Arrow;

            fg_icd.Select( 1,1 );
            mDirty=false;

        }

    }
}
