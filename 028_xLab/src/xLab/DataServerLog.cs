/*
 * Shows data-server error events for an optional facility in a read-only grid and lets the user
 * clear them or reset a status entry. On load, fgErrorFill fetches the events, keeps three
 * columns, adds a formatted date column and binds the result to fg_Error. Clear Log deletes the
 * events from the last fill, sets the status under Key to Ok, and reloads. Reset Status sets Ok or
 * Error depending on whether the grid lists any rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using xLab.Common;
using xLab.Enums;
using xLabShared;
using prineTia.Framework;
using Extensions;

namespace xLab
{
    public class DataServerLog : Form
    {
        #region Data Members

        /// <summary>
        /// Replaced on each fgErrorFill; ClearLog_Click deletes exactly this list, so it matches
        /// what the grid last showed.
        /// </summary>
        List<EventDto> m_Events = new List<EventDto>( );
        /// <summary>
        /// Passed unchanged to EventModel.FromType as the facility argument.
        /// </summary>
        int? m_facility = null;

        private IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem resetStatusToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private C1FlexGrid fg_Error;

        #endregion

        #region Properties

        /// <summary>
        /// Status key passed to QSCommonEnv.dSetStatus by both menu handlers.
        /// </summary>
        private string Key { get; set; }

        #endregion

        #region Constructors

        public DataServerLog(string key,int? facility_)
        {
            InitializeComponent( );

            Key = key;
            m_facility = facility_;
        }
        #endregion

        #region Events
        private void ErrorLog_Load( object sender, EventArgs e )
        {
            fgErrorFill( );
        }

        private void ClearLog_Click( object sender, EventArgs e )
        {
            EventModel.Delete( m_Events );

            // The status update is routed through InvokeIfRequired on the main form rather than
            // called directly from this form.
            QSCommonEnv.main.InvokeIfRequired((me)=>{QSCommonEnv.dSetStatus(Key,StatusState.Ok); });
            fgErrorFill( );
        }
        #endregion

        #region Methods

        private void fgErrorFill( )
        {
            m_Events = xLab.Common.EventModel.FromType(eEventType.DataServerErrors,m_facility);

            // The second array renames the kept columns, so evn_dt becomes DateTime, which the
            // formatting loop and the column hiding below refer to.
            DataTable dt_Errors = m_Events.ToDataTable( "" ).SelectedColumns( new string[ 3 ] { "evn_idx", "evn_dt", "evn_info" }, new string[ 3 ] { "evn_idx", "DateTime", "Description" }, new string[ 0 ], new string[ 0 ] );

            DataSet ds_Errors = new DataSet( );

            dt_Errors.Columns.Add( "Date Time" , typeof(string) );
            ds_Errors.Tables.Add( dt_Errors );
            // This name must match the data member passed to SetDataBinding.
            ds_Errors.Tables[ 0 ].TableName = "ErrorLog";

            foreach( System.Data.DataRow row in dt_Errors.Rows )
            {
                row[ "Date Time" ] = row.ToDbDateTime( "DateTime" ).ToDateTime( QSCommonEnv.DateTimeFormat );
            }

            DataViewManager dvmErrors = new DataViewManager( ds_Errors );

            fg_Error.AutoResize = true;
            fg_Error.SetDataBinding( dvmErrors, "ErrorLog" );

            fg_Error.Cols[ "evn_idx" ].Visible = false;
            fg_Error.Cols[ "DateTime" ].Visible = false;
            // Column 0 is the hidden fixed column, so index 1 makes the formatted date the first
            // visible data column.
            fg_Error.Cols[ "Date Time" ].Move( 1 );

            fg_Error.AllowEditing = false;
        }

        #endregion

        #region override methods

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose( );
            }

            base.Dispose( disposing );
        }
        #endregion

        private void ResetStatus_Click( object sender, EventArgs e )
        {
            var stat = StatusState.Ok;
            // Row 0 is the header, so a Count of 1 means no events and the status stays Ok.
            if( fg_Error.Rows.Count > 1 )
            {
               stat = StatusState.Error;
            }
            QSCommonEnv.main.InvokeIfRequired((me)=>{QSCommonEnv.dSetStatus(Key,stat); });
        }

        private void Close_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        #region Designer

        private void InitializeComponent( )
        {
            this.menuStrip1 = new MenuStrip( );
            this.clearToolStripMenuItem = new ToolStripMenuItem( );
            this.resetStatusToolStripMenuItem = new ToolStripMenuItem( );
            this.closeToolStripMenuItem = new ToolStripMenuItem( );
            this.fg_Error = new C1FlexGrid( );
            this.menuStrip1.SuspendLayout( );
            ( (ISupportInitialize)this.fg_Error ).BeginInit( );
            this.SuspendLayout( );
            //
            // menuStrip1
            //
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.GripStyle = ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange( new ToolStripItem[ ] {
                this.clearToolStripMenuItem,
                this.resetStatusToolStripMenuItem,
                this.closeToolStripMenuItem } );
            this.menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new Point( 9, 9 );
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size( 211, 24 );
            this.menuStrip1.TabIndex = 18;
            this.menuStrip1.Text = "menuStrip1";
            //
            // clearToolStripMenuItem
            //
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new Size( 69, 20 );
            this.clearToolStripMenuItem.Text = "Clear Log";
            this.clearToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new EventHandler( this.ClearLog_Click );
            //
            // resetStatusToolStripMenuItem
            //
            this.resetStatusToolStripMenuItem.Name = "resetStatusToolStripMenuItem";
            this.resetStatusToolStripMenuItem.Size = new Size( 82, 20 );
            this.resetStatusToolStripMenuItem.Text = "Reset Status";
            this.resetStatusToolStripMenuItem.Click += new EventHandler( this.ResetStatus_Click );
            //
            // closeToolStripMenuItem
            //
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new Size( 48, 20 );
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new EventHandler( this.Close_Click );
            //
            // fg_Error
            //
            this.fg_Error.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Style:\"TextAlign:GeneralCenter;\";}\t";
            this.fg_Error.Location = new Point( 35, 69 );
            this.fg_Error.Name = "fg_Error";
            this.fg_Error.Rows.DefaultSize = 19;
            this.fg_Error.Size = new Size( 915, 525 );
            this.fg_Error.TabIndex = 19;
            //
            // DataServerLog
            //
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 984, 662 );
            this.Controls.Add( this.fg_Error );
            this.Controls.Add( this.menuStrip1 );
            this.Name = "DataServerLog";
            this.Text = "DataServerLog";
            this.Load += new EventHandler( this.ErrorLog_Load );
            this.menuStrip1.ResumeLayout( false );
            this.menuStrip1.PerformLayout( );
            ( (ISupportInitialize)this.fg_Error ).EndInit( );
            this.ResumeLayout( false );
            this.PerformLayout( );
        }

        #endregion
    }
}
