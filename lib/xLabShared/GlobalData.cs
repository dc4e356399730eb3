using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using MySqlClient;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>
    /// What the menu keeps of the screen it opened: the control and its first argument (the
    /// workstation id of a worklist screen). xLab.Common.FormInfo is the record that carries them.
    /// </summary>
    public interface IFormInfo
    {
        Control form { get; }
        int? arg1 { get; }
    }

    /// <summary>
    /// The running client's environment: who is logged in, where its data lives, the main form
    /// and the screen the menu last opened. It is the one store of these values;
    /// xLab.Common.QSCommonEnv reads and writes the same ones through GlobalData.Instance.
    /// </summary>
    public class GlobalData
    {
        public static GlobalData Instance { get; } = new GlobalData();

        private GlobalData()
        {
        }

        public IFormInfo targetFormInfo { get; set; }
        public Form main { get; set; }
        public Action<string, StatusState> dSetStatus { get; set; }
        public Action dRefreshStatus { get; set; }

        /// <summary>The menu entries (x_menu) the user's group may open; filled by setPermissions.</summary>
        public DataTable mMenu { get; set; }
        public string mUser { get; set; } = string.Empty;
        public int? mUID { get; set; } = -1;
        public int? mGroup { get; set; } = -1;
        public int? Facility { get; set; }
        /// <summary>The location a worklist is limited to; null for every location.</summary>
        public int? Location { get; set; }

        public string programDataPath { get; set; }
        public string xLabGUID { get; set; }
        /// <summary>The folder the import dialogs last read from.</summary>
        public string importPath { get; set; } = string.Empty;
        public string xClientLabelPrinter { get; set; }
        public DateTimeFormatInfo DateTimeFormat { get; set; } = new DateTimeFormatInfo();

        /// <summary>Reads the menu entries of the user's group (xgrptomenu) into mMenu.</summary>
        public void setPermissions()
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                mMenu = dbSQL.DtQuery("Select x_menu From xgrptomenu Where x_grp = " + dbSQL.SetAndAdd("@Group", mGroup));
            }
        }
    }
}
