/*
 * Shows the error-log rows recorded for one status key in a read-only grid, and lets the user
 * delete them or set that key's status on the main form. The constructor stores the key, Load
 * fills the grid, Clear Log deletes the rows and then refills the grid, and Reset Status picks Off
 * or Error from how many rows the grid holds. Each database helper is disconnected in a finally
 * block, whether or not its query succeeds.
 */
using xLabShared;
using xLab.Enums;
using Extensions;
using System.Data;
using System;

namespace xLab
{
    public partial class ErrorLog : System.Windows.Forms.Form
    {
        private string Key { get; set; }
        private GlobalData globalData
            = GlobalData.Instance;
        public ErrorLog(string key, int? facility_)
        {
            InitializeComponent();
            // Key filters every query and status call, so it must be set before the form's Load
            // event runs.
            Key = key;
        }

        private void ErrorLog_Load(object sender, EventArgs e)
        {
            fgErrorFill();
        }

        private void fgErrorFill()
        {
            // Key is escaped before it goes inside the quoted filter, and a null key is treated as
            // an empty string.
            string strQuery = string.Format("Select err_dtlogged ,err_name as 'Application Name',err_type as 'Err Type',err_msg as Error From errorlog " +
                " Where err_statline='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(Key ?? string.Empty));
            MySQLHelper dbHlpr = null;
            DataTable dt = new DataTable("ErrorLog");
            DataSet ds = new DataSet();
            DateTimeHandler dtHandler = new DateTimeHandler();
            try
            {
                dbHlpr = new MySQLHelper();
                dt = dbHlpr.dtQuery(strQuery);
            }
            catch (Exception)
            {

                // If the query fails, the method returns and leaves the grid as it was.
                return;
            }
            finally
            {
                if (dbHlpr != null)
                {
                    dbHlpr.Disconnect();
                }
            }

            // A text copy of the logged time is added here; the raw column is hidden after
            // binding, and the text column is moved to index 1, right after the hidden column 0.
            dt.Columns.Add("Date Time", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["Date Time"] = dtHandler.convertdbDateTime2str(row["err_dtlogged"], false);
            }

            ds.Tables.Add(dt);
            ds.Tables[0].TableName = "ErrorLog";
            DataViewManager dvm1 = new DataViewManager(ds);

            fg_Error.AutoResize = true;

            fg_Error.SetDataBinding(dvm1, "ErrorLog");
            fg_Error.Cols["err_dtlogged"].Visible = false;
            fg_Error.Cols["Date Time"].Move(1);
            
            fg_Error.AllowEditing = false;

        }

        private void ClearLog_Click(object sender, EventArgs e)
        {
            string strQuery = string.Format("Delete From errorlog Where err_statline='{0}'", MySql.Data.MySqlClient.MySqlHelper.EscapeString(Key ?? string.Empty));
            MySQLHelper dbHlpr = null;
           
            try
            {
                dbHlpr = new MySQLHelper();
                dbHlpr.NonQuery(strQuery);
            }
            catch (Exception )
            {

                return;
            }
            finally
            {
                if (dbHlpr != null)
                {
                    dbHlpr.Disconnect();
                }
            }
            // The status change runs on the main form's thread before the grid is refilled.
            globalData.main.InvokeIfRequired(me =>
            {
                globalData.dSetStatus(Key, StatusState.Off);
            });
            fgErrorFill();
        }

        private void ResetStatus_Click(object sender, EventArgs e)
        {
            StatusState stat = StatusState.Off;
            // The row count includes the header row, so a count above one means at least one error
            // is listed.
            if (fg_Error.Rows.Count > 1)
            {
                stat = StatusState.Error;
            }
            globalData.main.InvokeIfRequired(me =>
            {
                globalData.dSetStatus(Key, stat);
            });
        }

        private void Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}
