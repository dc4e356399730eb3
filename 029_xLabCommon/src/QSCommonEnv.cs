/*
 * Keeps process-wide static state for the client: the user, the menu, formats, sockets, workers,
 * logging and printers. Properties with a G forwarder read and write GlobalData.Instance. The
 * others keep their own static store. SetPermissions loads the menu table for mGroup.
 * SetDateTimeFormat fills the shared DateTimeFormatInfo from SysParamsModel.Persistent and derives
 * the %-token strings Date_Format and Time_Format. GetFacility reports the facility unless the
 * current user is a super user.
 */
global using xLogger = xLabShared.xLogger;
using xLab.Enums;
using xWidgets;
using prineTia.Framework;
using prineTia.Connector.ClientSocket;
using System;
using System.Net.Http;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using xLabShared;


namespace xLab.Common
{
    public class QSCommonEnv
    {
        // The values xLabShared.GlobalData also holds are kept there only, so both names read and
        // write one store.
        private static GlobalData G => GlobalData.Instance;
        /// <summary>
        /// The cast yields null when GlobalData holds an IFormInfo that is not a FormInfo.
        /// </summary>
        public static FormInfo targetFormInfo { get => G.targetFormInfo as FormInfo; set => G.targetFormInfo = value; }
        /// <summary>
        /// GlobalData keeps a plain Action. Each get wraps it in a new Delegate_setstatus and each
        /// set wraps the given delegate in a new Action, so a read never returns the object that
        /// was assigned. Null passes through unchanged both ways.
        /// </summary>
        public static Delegate_setstatus dSetStatus { get => G.dSetStatus == null ? null : new Delegate_setstatus(G.dSetStatus); set => G.dSetStatus = value == null ? null : new Action<string, StatusState>(value); }
        /// <summary>
        /// Uses the same wrapping as dSetStatus, with an Action that takes no arguments.
        /// </summary>
        public static Delegate_refreshStatus dRefreshStatus { get => G.dRefreshStatus == null ? null : new Delegate_refreshStatus(G.dRefreshStatus); set => G.dRefreshStatus = value == null ? null : new Action(value); }
        public static Form main { get => G.main; set => G.main = value; }
        public static DataTable mMenu { get => G.mMenu; set => G.mMenu = value; }
        public static string mUser { get => G.mUser; set => G.mUser = value; }
        /// <summary>
        /// CurrentUser, mPermission, mStartupID, mWorklist and applicationPath are kept only in
        /// this class and are not visible through GlobalData.
        /// </summary>
        public static UserDto CurrentUser { get; set; } = null;
        public static uint mPermission { get; set; } = 0;
        public static int? mUID { get => G.mUID; set => G.mUID = value; }
        public static int? mGroup { get => G.mGroup; set => G.mGroup = value; }
        public static int? mStartupID { get; set; } = -1;
        public static string mWorklist { get; set; } = "Worklist";
        public static string programDataPath { get => G.programDataPath; set => G.programDataPath = value; }
        public static string applicationPath { get; set; }


        #region DATE/TIME
        /// <summary>
        /// Date_Format and Time_Format hold %-token versions of the .NET patterns;
        /// SetDateTimeFormat writes both.
        /// </summary>
        public static string Date_Format { get; set; }
        public static string Time_Format { get; set; }
        /// <summary>
        /// Shared with GlobalData. SetDateTimeFormat changes the pattern fields of this object in
        /// place, so a DateTimeFormatInfo must be assigned before that call.
        /// </summary>
        public static DateTimeFormatInfo DateTimeFormat { get => G.DateTimeFormat; set => G.DateTimeFormat = value; }

        #endregion
        #region xLab


        #region  CURRENT DsClient
        public static string xLabGUID { get => G.xLabGUID; set => G.xLabGUID = value; }
        public static Guid xDSGuid { get; set; }
        
        public static kvKey m_CurrentUidType { get; set; }
        public static Guid m_CurrentGuid { get; set; }
        #endregion

        #region  CURRENT client only
        public static DataServerDto DSdto = null;
        public static string xClientLabelPrinter { get => G.xClientLabelPrinter; set => G.xClientLabelPrinter = value; }
        public static string xClientPrinter { get; set; }
        public static int xClientFlags { get; set; }
        public static string xClientName { get; set; }
        #endregion

        #region PATS
        public static string importPath { get => G.importPath; set => G.importPath = value; }

        #endregion

        #region THREADS
        public static object oDSWorker { get; set; }
        public static object oDSWorkerThread { get; set; }


        public static object oOutWorker { get; set; }
        public static object oOutWorkerThread { get; set; }
        public static object oHeartbeat { get; set; }

        #endregion

        #region SOCKETS
        public static ClientSocket Clientsocket { get; set; }
        public static ClientSocket SyncSocket { get; set; }
        public static SyncClient SyncClient { get; set; }

        
        public static LorvoLixClient xLorvoLixClient { get; set; }
        public static DsClient xDsClient { get; set; }

        
       #endregion

        #region FACILITY
        public static int? Facility { get => G.Facility; set => G.Facility = value; }
        
        /// <summary>
        /// Returns null when UserModel.IsSuperUser reports true for mUID. Otherwise it returns the
        /// stored Facility, which may itself be null.
        /// </summary>
        public static int?  GetFacility()
        {
            if (UserModel.IsSuperUser(mUID)) return null;
            return Facility;
        }

        

        /// <summary>
        /// Replaces mMenu with the x_menu rows mapped to mGroup in xgrptomenu. The group id is
        /// formatted straight into the SQL text, so mGroup has to be set before this call.
        /// </summary>
        public static void SetPermissions()
        {
           
            using (var dbSQL = new MySqlClient.MySqlClientProxy() )
            {
                mMenu = dbSQL.DtQuery(string.Format("Select x_menu From xgrptomenu Where x_grp={0}", mGroup));
            }
        }
        /// <summary>
        /// The label printer alias goes to GlobalData; the report printer alias is kept only here.
        /// </summary>
        public static void SetFacilityParameters(int? faclilty_, string lblPrinterAlias, string reportPrinterAlias)
        {
            xClientLabelPrinter = lblPrinterAlias;
            xClientPrinter = reportPrinterAlias;
        }

        /// <summary>
        /// Rewrites a .NET date pattern into % tokens, so "MM/dd/yyyy" becomes "%m/%d/%Y". MM and
        /// dd are replaced only when a slash follows them, so "dd.MM.yyyy" becomes "dd.MM.%Y".
        /// </summary>
        private static string Date_format(string pattern_)
        {
            pattern_ = pattern_.Replace("MM/", "%m/");
            pattern_ = pattern_.Replace("dd/", "%d/");
            pattern_ = pattern_.Replace("yyyy", "%Y");
            return pattern_;
        }
        /// <summary>
        /// Both branches turn HH into %h and mm into %i, so "HH:mm" gives "%h:%i". When the pattern
        /// contains tt, that becomes %p as well.
        /// </summary>
        private static string Time_format(string pattern_)
        {
            if (pattern_.Contains("tt"))
            {
                pattern_ = pattern_.Replace("HH", "%h");
                pattern_ = pattern_.Replace("mm", "%i");
                pattern_ = pattern_.Replace("tt", "%p");
            }
            else
            { 
                pattern_ = pattern_.Replace("HH", "%h");
                pattern_ = pattern_.Replace("mm", "%i");
            } 
            return pattern_;
        }
        /// <summary>
        /// Takes the date pattern from the DateFormat parameter of the given facility and the time
        /// pattern from the first TimeFormat parameter of any facility. When nothing matches, the
        /// defaults MM/dd/yyyy and HH:mm are used. Date_Format and Time_Format are then derived
        /// from whatever patterns result.
        /// </summary>
        public static void SetDateTimeFormat(int? facility_)
        {
            // facility_ is compared with ==, so a null facility matches only entries whose
            // facility is null.
            var PDate_ = SysParamsModel.Persistent.Find(s => s.sys_key == "DateFormat" && s.facility == facility_);

            if (PDate_ == null)
            {
                DateTimeFormat.ShortDatePattern = "MM/dd/yyyy"; //default
                DateTimeFormat.ShortDatePattern = "MM/dd/yyyy"; //default
                Date_Format = Date_format(DateTimeFormat.ShortDatePattern);
            }
            else
            {
                DateTimeFormat.ShortDatePattern = PDate_.sys_string;
                Date_Format = Date_format(DateTimeFormat.ShortDatePattern);
            }

            var PTime_ = SysParamsModel.Persistent.Find(s => s.sys_key == "TimeFormat");
            if (PTime_ == null)
            {
                DateTimeFormat.ShortTimePattern = "HH:mm"; //default
                DateTimeFormat.ShortTimePattern = "HH:mm"; //default
                Time_Format = Time_format(DateTimeFormat.ShortTimePattern);
            }
            else
            {
                // Values other than "AM/PM" and "24 hour" leave ShortTimePattern unchanged, and
                // Time_Format is then recomputed from that existing pattern.
                switch (PTime_.sys_string)
                {
                    case "AM/PM":
                        DateTimeFormat.ShortTimePattern = "hh:mm tt";
                        DateTimeFormat.ShortTimePattern = "hh:mm tt";
                        break;
                    case "24 hour":
                        DateTimeFormat.ShortTimePattern = "HH:mm";
                        DateTimeFormat.ShortTimePattern = "HH:mm";
                        break;
                }
                Time_Format = Time_format(DateTimeFormat.ShortTimePattern);
            }
        }


        #endregion

        #endregion

        #region WEB
        public static int XLABELS { get; set; } = 1;
        #endregion
        #region DATASERVER
       
        public static prineTia.Connector.ServerSocket.ServerSocket DsServer { get; set; }

        #endregion
        #region IMPORT
        public static DataServerDto SyncDto { get; set; } = null;
        public static string DataServer_Version { get; set; } = string.Empty;

        #endregion
        #region WEBSERVER
        public static bool WebServerOnLine { get; set; } = false;

        #endregion

        #region LOGGING
        public static xLogger xLog { get; set; }
        public static prineTia.Framework.Logger ws_log { get; set; }
        #endregion

       

        #region SYSTEM
        public static eMailConnector emailHandler { get; set; }
        #endregion
     }
}
