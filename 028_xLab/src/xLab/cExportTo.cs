/*
 * Lets the user pick a facility, then an export map for that facility, then a date range, and
 * turns the map into a filled grid that can be saved as .xlsx or .csv. Choosing a facility fills
 * the map list, and choosing a map loads m_Map. Start checks the inputs and runs the map's SQL
 * with the two dates as parameters. It then builds one grid column per map entry and fills each
 * cell from a result column or from a function call resolved through m_FunctionDict. Per-row state
 * (m_CurrentOrderId) is set before a row's cells are computed, because GetAoe reads it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonLib;
using xLab.Common;
using prineTia.Framework;
using xWidgets;
using System.Data;
using System.Security.AccessControl;
using System.Drawing.Printing;
using MySqlClient;
using C1.Win.C1FlexGrid;
using Newtonsoft.Json;

namespace xLab
{
    public partial class cExportTo : UserControl, IControlInit
    {
        #region Private Members

        /// <summary>
        /// Selected facility id, used to fill the map list and to build export file names; it is
        /// set to -3 when the placeholder entry (-2) is chosen.
        /// </summary>
        private int? m_Facility = null;
        /// <summary>
        /// Map loaded from the map list; null blocks Start through CheckValid.
        /// </summary>
        private MapToXlsxDto m_Map = null;
        /// <summary>
        /// Names that a map value may call, such as "ConvertDate(dob)", paired with their handlers;
        /// lookups are case-sensitive and are filled in InitControl.
        /// </summary>
        Dictionary<string, Func<CommandFunction, string>> m_FunctionDict
            = new Dictionary<string, Func<CommandFunction, string>>();

        string m_CurrentTestCode = String.Empty;
        /// <summary>
        /// Order id of the result row being written, set in ProcessMap before that row's cells are
        /// computed and read by GetAoe.
        /// </summary>
        int? m_CurrentOrderId = null;

        #endregion Private Members

        #region Constructor and Init

        public cExportTo()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;

            // The handler is detached while the options are loaded, so filling the list does not
            // run the facility logic; it is attached again right after.
            this.gcb_Facilities.SelectedIndexChanged -= new System.EventHandler(this.Gcb_Facilities_SelectedIndexChanged);
            ModelBs.SetComboEx(gcb_Facilities, FacilityModel.MakeCbOptions(null, opts: new List<FacilityDto>() { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
            this.gcb_Facilities.SelectedIndexChanged += new System.EventHandler(this.Gcb_Facilities_SelectedIndexChanged);

            // The map list stays hidden until a facility is chosen.
            this.gcb_Map.Visible = false;
            // Only the start date is defaulted to now; the picker value includes the time of day.
            dp_StartDate.Value = DateTime.Now;

            m_FunctionDict = new Dictionary<string, Func<CommandFunction, string>>
            {
                { "ConvertAge", ConvertAge },
                { "ConvertDate", ConvertDate },
                { "DefaultString", DefaultString },
                { "Translate", Translate },
                { "AOE", GetAoe }
            };

            // No results are shown until Start has run.
            gb_MappedData.Visible = false;
        }

        public bool isDirty()
        {
            return false;
        }

        private void Gcb_Map_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The -2 selection drops the loaded map, so Start is refused until a real map is
            // picked.
            if (this.gcb_Map.GetSelected() == -2)
            {
                m_Map = null;
                lbl_ExportDone.Visible = false;
                gb_MappedData.Visible = false;
                return;
            }

            // Any other choice loads that map by id, and the grid is hidden so results from the
            // previous map are not mistaken for the new one.
            m_Map = MapToXlsxModel.ReadById(this.gcb_Map.GetSelected());
            lbl_ExportDone.Visible = false;
            gb_MappedData.Visible = false;
        }

        private void Gcb_Facilities_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.gcb_Facilities.GetSelected() == -2)
            {
                m_Facility = -3;
                this.gcb_Map.Visible = false;
                lbl_ExportDone.Visible = false;
                gb_MappedData.Visible = false;
                return;
            }
            m_Facility = this.gcb_Facilities.GetSelected();

            // Detached while the maps for the new facility are loaded, for the same reason as in
            // InitControl.
            this.gcb_Map.SelectedIndexChanged -= new System.EventHandler(this.Gcb_Map_SelectedIndexChanged);
            ModelBs.SetComboEx(gcb_Map, MapToXlsxModel.MakeCbOptions(facility: m_Facility, name: "", map_desc: "",
                result: null), AutoCompleteMode.SuggestAppend);
            this.gcb_Map.SelectedIndexChanged += new System.EventHandler(this.Gcb_Map_SelectedIndexChanged);

            this.gcb_Map.Visible = true;
            lbl_ExportDone.Visible = false;
            gb_MappedData.Visible = false;
        }

        private void ProcessMap()
        {
            DataTable clientDt = new DataTable();

            foreach (XlsxToXlabDto xlsxToXlab in m_Map.xlsxtoxlab)
            {
                DataColumn currentColumn = new DataColumn(xlsxToXlab.key, typeof(string));
                clientDt.Columns.Add(currentColumn);
            }

            string map_select = m_Map.map_select;
            string map_where = m_Map.map_where;
            string map_orderby = m_Map.map_orderby;

            try
            {
                // Any exception, including an unknown function name in the map, is logged, shown
                // to the user and stops processing. Rows added before it stay in the grid.
                using (var monster = new MySqlClientProxy())
                {
                    // The three map parts are joined with line breaks, so each must be a whole SQL
                    // clause; the where clause can use @Vstart and @Vend, which carry the picker
                    // values including their time of day.
                    string querycmd = "\r\n" + map_select + "\r\n"
                        + map_where + "\r\n" + map_orderby;

                    monster.SetAndAdd("@Vstart", this.dp_StartDate.Value, monster);
                    monster.SetAndAdd("@Vend", this.dp_EndDate.Value, monster);
                    var matchingResults = monster.DtQuery(querycmd);

                    // Removes every column and every row after the first, leaving the top row to
                    // show the captions.
                    fg_MappedData.Cols.Count = 0;
                    fg_MappedData.Rows.Count = 1;

                    foreach (XlsxToXlabDto xlsxToXlab in m_Map.xlsxtoxlab)
                    {
                        // Each column is named by its map key, so cells can be addressed by key
                        // further down.
                        Column column1 = fg_MappedData.Cols.Add();
                        column1.Name = xlsxToXlab.key;
                        column1.Caption = xlsxToXlab.key;
                    }

                    foreach (DataRow dr in matchingResults.Rows)
                    {
                        // These two columns are read from every result row; the order id is what
                        // GetAoe looks up answers by.
                        m_CurrentTestCode = dr.ToDbString("rs_code");
                        m_CurrentOrderId = dr.ToInt("o_id");

                        C1.Win.C1FlexGrid.Row newRow = fg_MappedData.Rows.Add();

                        foreach (XlsxToXlabDto xlsxToXlab in m_Map.xlsxtoxlab)
                        {
                            string potentialFunction = xlsxToXlab.value;

                            // An entry with a blank value leaves its cell empty.
                            if (!string.IsNullOrWhiteSpace(potentialFunction))
                            {
                                // A value containing "(" is parsed as a call. For example,
                                // "ConvertDate(dob)" gives command ConvertDate with the row's dob
                                // value. A value without "(" returns null and is used as a result
                                // column name, so "pt_name" copies that column.
                                var functionName = GetCommand(str_: potentialFunction, dr);

                                if (functionName != null)
                                {
                                    // A command name missing from the table throws here, which
                                    // ends the whole run in the catch below.
                                    var function_ = m_FunctionDict[functionName.command];
                                    newRow[xlsxToXlab.key] = function_(functionName);
                                }
                                else
                                {
                                    newRow[xlsxToXlab.key] = dr.ToDbString(xlsxToXlab.value);
                                }
                            }
                        }
                    }
                    fg_MappedData.AutoSizeCols();
                    fg_MappedData.AllowFiltering = true;
                }
            }
            catch (Exception ex1)
            {
                QSCommonEnv.ws_log.Error(ex1.Message);
                MessageBox.Show(ex1.Message);
            }
        }

        /// <summary>
        /// True (and the field marked) when the run cannot start: no map is chosen, or the date
        /// range ends before it starts.
        /// </summary>
        private bool CheckValid()
        {
            // Both marks are set or cleared on every call, so a fixed field loses its error. The
            // dates are compared by day only, so equal days pass.
            err.SetError(gcb_Map, m_Map == null ? "You must select a type of export" : "");
            err.SetError(dp_EndDate, dp_EndDate.Value.Date < dp_StartDate.Value.Date ? "The Ending Date is before the Starting Date" : "");
            return m_Map == null || dp_EndDate.Value.Date < dp_StartDate.Value.Date;
        }

        #endregion Constructor and Init

        #region Button Events

        private void btn_Start_Click(object sender, EventArgs e)
        {
            // CheckValid returns true when the run must not start.
            if (CheckValid()) return;

            Cursor.Current = Cursors.WaitCursor;

            // ProcessMap handles its own exceptions, so the caption and grid are still shown after
            // a failed query.
            ProcessMap();

            gb_MappedData.Text = m_Map.map_name;
            gb_MappedData.Visible = true;

            Cursor.Current = Cursors.Default;
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folderPath = string.Empty;
            using (var fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    folderPath = fbd.SelectedPath;
                }
                else
                {
                    return;
                }

                // Name is facility name, facility number and today's date as yyyyMMdd, joined by
                // underscores, for example "Main_123_" followed by the date.
                string filename = CreateFileName();
                filename += ".xlsx";

                var newPath = Path.Combine(folderPath, filename);
                // AsDisplayed writes the cell text as shown, and IncludeFixedCells keeps the
                // caption row as the header.
                fg_MappedData.SaveGrid(newPath, C1.Win.C1FlexGrid.FileFormatEnum.Excel, C1.Win.C1FlexGrid.FileFlags.AsDisplayed | C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
            }
        }

        private void commaSeparatedFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folderPath = string.Empty;
            using (var fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    folderPath = fbd.SelectedPath;
                }
                else
                {
                    return;
                }

                string filename = CreateFileName();
                filename += ".csv";

                var newPath = System.IO.Path.Combine(folderPath, filename);
                fg_MappedData.SaveGrid(newPath, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.AsDisplayed | C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                // The label shows the full path of the written file.
                lbl_ExportDone.Text = "Export of " + newPath + " Complete";
                lbl_ExportDone.Visible = true;
            }
        }

        private string CreateFileName()
        {
            // Uses the facility chosen in the combo, not the one the map belongs to.
            FacilityDto currentFacility = FacilityModel.FromId(m_Facility);

            string filename = currentFacility.fname
                + "_" + currentFacility.fclianumber
                + "_" + DateTime.Now.ToString("yyyyMMdd");

            return filename;
        }

        #endregion Button Events

        #region Test Commands

        /// <summary>
        /// The argument is the value of the named column, looked up by GetCommand. If it fails to
        /// parse, the date stays at DateTime.MinValue and the age is computed from that.
        /// </summary>
        public string ConvertAge(CommandFunction params_)
        {
            DateTime dateOfBirth;
            DateTime.TryParse(params_.argument, out dateOfBirth);

            var age = dateOfBirth.ToAge();

            return age.Years.ToString();
        }

        /// <summary>
        /// Gives month/day/year. In a custom format "/" is the culture's date separator, and
        /// unparseable text yields the formatted minimum date.
        /// </summary>
        public string ConvertDate(CommandFunction params_)
        {
            DateTime result;
            DateTime.TryParse(params_.argument, out result);
            return result.Date.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// GetCommand hands over the raw text between the parentheses, commas included, so
        /// "DefaultString(N/A)" writes N/A.
        /// </summary>
        public string DefaultString(CommandFunction params_)
        {
            return params_.argument;
        }

        /// <summary>
        /// The argument is "code[,default]". The question is found by code, then its answer for the
        /// current order. If either is missing, the default is returned, or empty when none was
        /// given. Date answers are reformatted, and DD/DDC answers are shortened.
        /// </summary>
        private string GetAoe(CommandFunction params_)
        {
            string returnResult = string.Empty;

            if (string.IsNullOrWhiteSpace(params_.argument))
            {
                return string.Empty;
            }

            // Parts are not trimmed, so "Q1, U" gives the default " U" with a leading space.
            string[] arguments = params_.argument.Split(',');

            var aoeQuestion = AoeModel.FromCode(arguments[0]);

            if (aoeQuestion == null)
            {
                if (arguments.Length >= 2)
                {
                    return arguments[1];
                }

                return string.Empty;
            }

            // Depends on ProcessMap having set m_CurrentOrderId for the row being written.
            var foundAoe = AoeOrderModel.FromOidAoe(m_CurrentOrderId, aoeQuestion);

            if (foundAoe == null)
            {
                if (arguments.Length >= 2)
                {
                    return arguments[1];
                }

                return string.Empty;
            }

            if (aoeQuestion.aoetype == "DT")
            {
                DateTime result;
                DateTime.TryParse(foundAoe.value, out result);
                return result.Date.ToString("MM/dd/yyyy");
            }
            else if (aoeQuestion.aoetype == "DD" || aoeQuestion.aoetype == "DDC")
            {
                // Matching ignores case, so "yes" becomes "Y"; other values fall through and are
                // returned as stored.
                switch (foundAoe.value.ToUpper())
                {
                    case "NO":
                        return "N";
                    case "YES":
                        return "Y";
                    case "UNK":
                        return "U";
                }
            }

            return foundAoe.value;
        }

        /// <summary>
        /// Values accepted as the second argument of Translate.
        /// </summary>
        public class TranslateType
        {
            public const string Race = "Race";
            public const string Ethnicity = "Ethnicity";
        }

        /// <summary>
        /// The argument is "column,Race|Ethnicity[,default]". The column value is resolved to a
        /// local record, whose code is looked up in xlsxtranslator under this map's code. No
        /// translator row gives an empty cell, and an unknown type also ends with an empty result.
        /// </summary>
        public string Translate(CommandFunction params_)
        {
            string returnResult = string.Empty;
            string[] arguments = params_.argument.Split(',');

            if (arguments.Length < 2)
            {
                return string.Empty;
            }

            // Translations are keyed per map, so each export can use its own output codes.
            var xlsxName = m_Map.map_code;

            try
            {
                using (var monster = new MySqlClientProxy())
                {
                    switch (arguments[1])
                    {
                        case TranslateType.Race:

                            // For Race the column must hold a numeric race id; it is looked up as
                            // a human race.
                            var currentRace = RaceSpeciesModel.FromId(
                                params_.row.ToInt(arguments[0]),
                                xLab.Enums.RaceType.Human);

                            if (currentRace == null)
                            {
                                // An unknown race gives the third argument, or "W" when there is
                                // none.
                                if (arguments.Length < 3)
                                {
                                    return "W";
                                }
                                return arguments[2];
                            }

                            var raceQuery =
                                    @"
SELECT 
    `xlsx_value`
FROM 
    `xlsxtranslator`
WHERE
    `xlsx_name` = @XlsxName
AND
    `xlab_type` = @Type
AND
    `xlab_value` = @Value";

                            monster.SetAndAdd("@XlsxName", xlsxName, monster);
                            monster.SetAndAdd("@Type", TranslateType.Race, monster);
                            monster.SetAndAdd("@Value", currentRace.sr_code, monster);

                            var raceResult = monster.DtQuery(raceQuery);

                            if (raceResult.Rows.Count > 0)
                            {
                                // Only the first matching translator row is used.
                                return raceResult.Rows[0].ToDbString("xlsx_value");
                            }

                            return string.Empty;

                        case TranslateType.Ethnicity:

                            // For Ethnicity the column holds a code rather than an id.
                            var currentEthnicity = EthnicityModel.FromCode(params_.row.ToDbString(arguments[0]));

                            if (currentEthnicity == null)
                            {
                                // An unknown ethnicity gives the third argument, or "NH" when
                                // there is none.
                                if (arguments.Length >= 3)
                                {
                                    return arguments[2];
                                }

                                return "NH";
                            }

                            var ethnicityQuery =
                                    @"
SELECT 
    `xlsx_value`
FROM 
    `xlsxtranslator`
WHERE
    `xlsx_name` = @XlsxName
AND
    `xlab_type` = @Type
AND
    `xlab_value` = @Value";

                            monster.SetAndAdd("@XlsxName", xlsxName, monster);
                            monster.SetAndAdd("@Type", TranslateType.Ethnicity, monster);
                            monster.SetAndAdd("@Value", currentEthnicity.e_code, monster);

                            var ethnicityResult = monster.DtQuery(ethnicityQuery);

                            if (ethnicityResult.Rows.Count > 0)
                            {
                                return ethnicityResult.Rows[0].ToDbString("xlsx_value");
                            }

                            return string.Empty;
                    }
                }
            }
            catch (Exception exc1)
            {
                // Errors here are logged and yield an empty cell instead of stopping the run,
                // unlike failures in ProcessMap.
                QSCommonEnv.ws_log.Error(exc1.Message);
                return string.Empty;
            }

            return returnResult;
        }

        /// <summary>
        /// Returns null when the text has no "(". Otherwise the command is the text before the
        /// first "(", and the arguments are the text between the parentheses. DefaultString and AOE
        /// keep that text raw. Other calls with one argument get the named column's value from the
        /// row, for example "ConvertAge(dob)" gets the row's dob. With two or three arguments the
        /// raw text is kept for the handler to split, and with four or more no argument is set.
        /// </summary>
        public CommandFunction GetCommand(string str_, DataRow dr)
        {
            CommandFunction command_ = new CommandFunction();

            var openIndex = str_.IndexOf('(');
            if (openIndex < 0)
            {
                return null;
            }

            command_.command = str_.Substring(0, openIndex);
            var params_ = str_.Between("(", ")");

            if (command_.command == "DefaultString")
            {
                command_.argument = params_;
                return command_;
            }

            // Attached so that Translate can read further columns of the same row.
            command_.row = dr;
            var args = params_.Split(',');

            switch (args.Length)
            {
                case 0:
                    return command_;
                case 1:
                    if (command_.command == "AOE")
                    {
                        command_.argument = params_;
                        return command_;
                    }

                    command_.argument = dr.ToDbString(args[0]);
                    return command_;
                case 2:
                    if (command_.command == "AOE")
                    {
                        command_.argument = params_;
                        return command_;
                    }

                    command_.argument = params_;
                    return command_;
                case 3:
                    command_.argument = params_;
                    return command_;
            }

            return command_;
        }

        /// <summary>
        /// A parsed call: the handler name, the argument text or looked-up value, and the result
        /// row it applies to.
        /// </summary>
        public class CommandFunction
        {
            public string command { get; set; }
            public string argument { get; set; }
            public DataRow row { get; set; }
        }

        #endregion Test Commands
    }
}
