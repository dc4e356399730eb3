using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MySqlClient;

namespace xLabShared
{
    /// <summary>Dates and times between the database's form and the text the screens show (GlobalData.DateTimeFormat).</summary>
    public class DateTimeHandler
    {
        private const string SqlDateTime = "yyyy-MM-dd HH:mm:ss";

        private static DateTimeFormatInfo Format { get { return GlobalData.Instance.DateTimeFormat; } }

        public string getDateFormat(string dateFormat_ = null)
        {
            return string.IsNullOrEmpty(dateFormat_) ? Format.ShortDatePattern : dateFormat_;
        }

        /// <summary>The time pattern; with seconds_ it shows the seconds too.</summary>
        public string getTimeFormat(bool seconds_ = false)
        {
            string p = Format.ShortTimePattern;
            return seconds_ && !p.Contains("ss") ? p.Replace("mm", "mm:ss") : p;
        }

        public string ReturnCurrentDate() { return DateTime.Now.ToString(getDateFormat(), Format); }
        public string ReturnCurrentTime() { return DateTime.Now.ToString(getTimeFormat(), Format); }
        public string ReturnCurrentDateTime() { return DateTime.Now.ToString(getDateFormat() + " " + getTimeFormat(), Format); }
        public string DateToString(DateTime date_) { return date_.ToString(getDateFormat(), Format); }

        /// <summary>The value as the database takes it ("2024-01-31 13:05:00").</summary>
        public string returnDBDateTime(DateTime value_)
        {
            return value_.ToString(SqlDateTime, CultureInfo.InvariantCulture);
        }

        /// <summary>Text in the screen's format as the database takes it; "" when it is no date.</summary>
        public string ReturnDatabaseDateTime(string value_)
        {
            DateTime d;
            return DateTime.TryParse(value_, Format, DateTimeStyles.None, out d) || DateTime.TryParse(value_, out d) ? returnDBDateTime(d) : string.Empty;
        }

        public string convertdbDate2str(object value_)
        {
            DateTime? d = ToDate(value_);
            return d.HasValue ? d.Value.ToString(getDateFormat(), Format) : string.Empty;
        }

        public string convertdbTime2str(object value_, bool seconds_ = false)
        {
            DateTime? d = ToDate(value_);
            return d.HasValue ? d.Value.ToString(getTimeFormat(seconds_), Format) : string.Empty;
        }

        public string convertdbDateTime2str(object value_, bool seconds_ = false)
        {
            DateTime? d = ToDate(value_);
            return d.HasValue ? d.Value.ToString(getDateFormat() + " " + getTimeFormat(seconds_), Format) : string.Empty;
        }

        /// <summary>A date and a time typed apart, as one value (a part that is not valid counts as none).</summary>
        public DateTime returnDT(string date_, string time_)
        {
            DateTime d, t;
            if (!DateTime.TryParse(date_, Format, DateTimeStyles.None, out d)) d = DateTime.MinValue;
            if (!DateTime.TryParse(time_, Format, DateTimeStyles.None, out t)) t = DateTime.MinValue;
            return d.Date + t.TimeOfDay;
        }

        /// <summary>Whether the text is a date (valid as CheckValidStrDate says) and a time apart by a space.</summary>
        public bool isValidDateTime(string value_)
        {
            string[] parts = (value_ ?? string.Empty).Split(new[] { ' ' }, 2);
            DateTime t;
            return parts.Length == 2 && CheckValidStrDate(parts[0], false) && DateTime.TryParse(parts[1], Format, DateTimeStyles.None, out t);
        }

        /// <summary>Whether the text is a date in the screen's format, not in the future (unless allowed) nor more than maxYears_ ago.</summary>
        public bool CheckValidStrDate(string date_, bool allowFuture_, int maxYears_ = 120)
        {
            DateTime d;
            if (!DateTime.TryParseExact(date_, getDateFormat(), Format, DateTimeStyles.None, out d)) return false;
            if (DateTime.Now.Year - d.Year > maxYears_) return false;
            return allowFuture_ || d <= DateTime.Now;
        }

        /// <summary>A date value (DateTime or its text); null for none, DBNull and DateTime.MinValue.</summary>
        private static DateTime? ToDate(object value_)
        {
            if (value_ == null || value_ is DBNull || value_.ToString() == string.Empty) return null;
            DateTime d;
            if (value_ is DateTime) d = (DateTime)value_;
            else if (!DateTime.TryParse(value_.ToString(), out d)) return null;
            return d == DateTime.MinValue ? (DateTime?)null : d;
        }
    }

    /// <summary>The colours of the main menu and of the screens' own menu strips.</summary>
    public static class MenuColors
    {
        public static string MainMenu_Background = "#1F4E79";
        public static string MainMenu_Foreground = "#FFFFFF";
        public static string Screen_Background = "#2E75B6";

        /// <summary>Gives a screen's menu strip (and its items) the screen colours.</summary>
        public static void SetScreenToolStrip(MenuStrip strip_)
        {
            strip_.BackColor = ColorTranslator.FromHtml(Screen_Background);
            strip_.ForeColor = ColorTranslator.FromHtml(MainMenu_Foreground);
            foreach (ToolStripItem item in strip_.Items)
            {
                item.BackColor = strip_.BackColor;
                item.ForeColor = strip_.ForeColor;
            }
        }
    }

    /// <summary>What a patient/sample lookup is for, and what it found.</summary>
    public enum PSLookupIntention
    {
        Undef = 0, NoAction, Cancel, Add,
        NewPatient, EditDemographics, EditDemographicsWithVisit, Demographics, Patient,
        NewVisit, EditVisit,
        NewSample, EditSample, Sample, MatchSample, Matchup, NoMatch,
        PatientNotFound, VisitNotFound, SampleNotFound, OrderNotFound
    }

    /// <summary>Status codes of results (r_status, cr_rstatus).</summary>
    public static class QSNames
    {
        public const string Started = "S";
        public const string Verified = "V";
        public const string Deleted = "D";
        public const string Rerunning = "R";
        public const string E_Type = "E";
        public const string Unverified = "U";
        public const string Corrected = "X";
        public const string Overriding = "Z";
    }

    /// <summary>Keys of the paramsys set "xEmrConnect" (the EMR connection).</summary>
    public static class emrConnectKeys
    {
        public const string Has_Orders = "Has_Orders";
    }

    /// <summary>The columns of the procedure import grid.</summary>
    public enum TUBECOLS
    {
        Include = 1, Orderable = 2, Code = 3, Name = 4, Confidential = 5, Volume = 6, Container = 7, IsTest = 8, Notes = 9
    }

    public enum UserStatus
    {
        UNKNOWN = 0, ACTIVE = 1
    }

    /// <summary>Kinds of a test (teststatic.ts_type); NORMAL_TEST is an ordinary orderable test (2, as
    /// cProcedures and dImportProcedures write it), PANEL dImportProcedures' panel (99).</summary>
    public enum TestType
    {
        NORMAL_TEST = 2, PANEL = 99
    }

    /// <summary>Who performs a test (teststatic.ts_type): the lab itself or a send-out lab.</summary>
    public enum eTestType
    {
        Company = 1, SPL = 3
    }

    /// <summary>Result types that show as screen buttons.</summary>
    public enum QbtnType
    {
        scrnType = 11
    }

    /// <summary>The commands the rule editor offers.</summary>
    public static class RulesConst
    {
        public static readonly string[] COMMANDLIST = { "IF", "THEN", "ELSE", "ENDIF", "AND", "OR", "NOT", "REPLACE", "ADDTEST", "REMOVETEST" };
    }

    /// <summary>Control characters of ASTM messages.</summary>
    public static class eAstmControlChar
    {
        public const char STX = '\x02', ETX = '\x03', EOT = '\x04', ENQ = '\x05', ACK = '\x06', LF = '\n', CR = '\r', NAK = '\x15', ETB = '\x17';
    }

    /// <summary>Conversions of typed-in text.</summary>
    public static class TypeConvert
    {
        /// <summary>The value as T (Nullable allowed); throws when it does not convert.</summary>
        public static T To<T>(object value_)
        {
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value_ == null || value_ is DBNull || (value_ is string && ((string)value_).Trim().Length == 0 && t != typeof(string)))
                return default(T);
            return (T)Convert.ChangeType(value_ is string ? ((string)value_).Trim() : value_, t);
        }

        /// <summary>The value as T, or other_ when it does not convert.</summary>
        public static T ToOrOther<T>(this object value_, T other_)
        {
            try
            {
                return value_ == null || value_ is DBNull || value_.ToString().Trim().Length == 0 ? other_ : To<T>(value_);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return other_;
            }
        }
    }

    /// <summary>Queries on the main database.</summary>
    public static class GenericQuery
    {
        public static DataTable DtQuery(string query_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.DtQuery(query_);
        }
    }

    /// <summary>What a rule editor button reports.</summary>
    public class UCEventArgs : EventArgs
    {
        public string id { get; set; }
        public string name { get; set; }
        public string ruleGuid { get; set; }
    }

    /// <summary>A message for the user with its colours.</summary>
    public class Feedback
    {
        public string msg { get; set; }
        public Color forecolor { get; set; }
        public Color backcolor { get; set; }
    }

    /// <summary>A file the updater downloads: the path on the update server, where it goes and where it is unpacked.</summary>
    public class xUpdateDownload
    {
        public string ftpPath { get; set; }
        public string dstPath { get; set; }
        public string UnzipPath { get; set; }
    }

    /// <summary>A program folder the updater copies aside before it updates it.</summary>
    public class xUpdateBackUP
    {
        public string srcFolder { get; set; }
        public string dstFolder { get; set; }
    }
}
