/*
 * Converts dates and times between strings, DateTime values and database values. Display output
 * and most parsing use the short date and time patterns of QSCommonEnv.DateTimeFormat, while fixed
 * patterns serve SQL and HL7 text. convertDTToString stores its result in datetime, sDate and
 * sTime and returns the handler itself, so callers read those properties right after the call.
 * CheckValidStrDate checks part counts and ranges for two slash patterns, then parses with the
 * shared format and asks dateToYears for the age limit. The validation, comparison, SQL and HL7
 * parsing methods report failure as false, an empty string or DateTime.MinValue.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace xLab.Common
{
    public class DateTimeHandler
    {
        /// <summary>
        /// These fixed, culture-independent patterns do not follow QSCommonEnv: HL7 text is plain
        /// digits, and SQL text is year-first with seconds.
        /// </summary>
        private string mHL7DateFormat = "yyyyMMdd";
        private string mSQLDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        private string mHL7DateTimeFormat = "yyyyMMddHHmmss";

        public DateTime datetime { get; set; }
        public string sDate { get; set; }
        public string sTime { get; set; }

        public string ReturnCurrentDate()
        {
            return DateTime.Now.ToString(getDateFormat());
        }

        public string ReturnCurrentTime()
        {
            return DateTime.Now.ToString(getTimeFormat());
        }

        public string ReturnCurrentDateTime()
        {
            // The culture's short date and short time patterns are joined with a space to make one
            // combined format string.
            return DateTime.Now.ToString(String.Format("{0} {1}", getDateFormat(), getTimeFormat()));
        }

        public bool isValidDateTime(string mDateTime)
        {
            // The string is split at every space, so parts[0] must be the date and parts[1] the
            // time; with a time such as 2:05 PM, the PM lands in parts[2] and is not looked at.
            string[] parts = mDateTime.Split(' ');
            if (parts.Length < 2) return false;
            if (CheckValidStrDate(parts[0], false))
            {
                DateTime dt = DateTime.MinValue;
                if (DateTime.TryParse(parts[1], out dt))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Needs three '/'-separated parts. A non-numeric month or day returns false.
        /// Future dates give negative years, so
        /// maxyears never rejects them.
        /// </summary>
        public bool CheckValidStrDate(string mDate, bool allowfuture, int maxyears = 120)
        {
            string[] d = mDate.Split('/');
            if (d.Length < 3) return false;
            if (d[0] == string.Empty || d[1] == string.Empty || d[2] == string.Empty) return false;
            try
            {
                // Only these two short date patterns get range checks. Under any other pattern the
                // parts go straight to the parse below, which then decides alone.
                switch (getDateFormat())
                {
                    case "MM/dd/yyyy":
                        if (Convert.ToInt32(d[0]) < 1 || Convert.ToInt32(d[0]) > 12) return false;
                        if (Convert.ToInt32(d[1]) < 1 || Convert.ToInt32(d[1]) > 32) return false;
                        break;
                    case "dd/MM/yyyy":
                        if (Convert.ToInt32(d[1]) < 1 || Convert.ToInt32(d[1]) > 12) return false;
                        if (Convert.ToInt32(d[0]) < 1 || Convert.ToInt32(d[0]) > 31) return false;
                        break;
                }
            }
            catch { return false; }

            // The year part must have 2 digits or 4 or more digits; one- and three-digit years are
            // refused before parsing.
            if (d[2].Length < 2 || d[2].Length == 3) return false;

            DateTime cd;
            try
            {
                // This parse is the real calendar check. For example, 04/31 under MM/dd/yyyy
                // passes the range checks above but fails here.
                cd = DateTime.Parse(mDate, QSCommonEnv.DateTimeFormat);
            }
            catch { return false; }


            int years = 0;
            // years is a plain difference of calendar years, so maxyears 120 still accepts a year
            // difference of exactly 120.
            if (!dateToYears(mDate, out years)) return false;
            if (years > maxyears) return false;
            if (allowfuture == false)
            {
                DateTime n = DateTime.Now;
                if (DateTime.Compare(cd, n) > 0) return false; // Future date
            }
            return true;
        }

        public bool dateToYears(string mDate, out int years)
        {
            years = 0;

            DateTime cd;
            try
            {
                cd = DateTime.Parse(mDate, QSCommonEnv.DateTimeFormat);
            }
            catch { return false; }

            DateTime n = DateTime.Now;
            // Only the Year fields are subtracted, so a date in the previous calendar year gives 1
            // even if it is one day ago.
            years = n.Year - cd.Year;
            return true;
        }

        public bool compareDates(string mDate1, string mDate2, out int compare)
        {
            compare = 0;
            DateTime cd;
            try
            {
                cd = DateTime.Parse(mDate1, QSCommonEnv.DateTimeFormat);
            }
            catch { return false; }

            DateTime n;
            try
            {
                n = DateTime.Parse(mDate2, QSCommonEnv.DateTimeFormat);
            }
            catch { return false; }

            // compare is negative when mDate1 is earlier, 0 when equal and positive when later; it
            // stays 0 whenever false is returned.
            compare = DateTime.Compare(cd, n);
            return true;
        }

        public DateTimeHandler convertDTToString(object value)
        {
            // DBNull and empty text reset all three properties to MinValue and empty strings
            // instead of converting.
            if (DBNull.Value.Equals(value) || value.ToString() == string.Empty)
            {
                datetime = DateTime.MinValue;
                sDate = string.Empty;
                sTime = string.Empty;
                return this;
            }
            // The value goes through ToString, so database DateTime values and text are both
            // parsed by Convert.ToDateTime in the current culture.
            datetime = Convert.ToDateTime(value.ToString());

            sDate = datetime.ToString(getDateFormat());
            sTime = datetime.ToString(getTimeFormat());
            return this;
        }

        public string convertdbDate2str(object value)
        {
            if (DBNull.Value.Equals(value) || value.ToString() == string.Empty) return string.Empty;
            DateTime d = Convert.ToDateTime(value.ToString());
            if (d == DateTime.MinValue) return string.Empty;
            return d.ToString(getDateFormat());
        }

        public string convertdbTime2str(object value)
        {
            if (DBNull.Value.Equals(value) || value.ToString() == string.Empty) return string.Empty;
            DateTime d = Convert.ToDateTime(value.ToString());
            if (d == DateTime.MinValue) return string.Empty;
            return d.ToString(getTimeFormat());
        }

        public string convertdbDateTime2str(object value)
        {
            if (DBNull.Value.Equals(value) || value.ToString() == string.Empty) return string.Empty;
            DateTime d = Convert.ToDateTime(value.ToString());
            if (d == DateTime.MinValue) return string.Empty;
            return d.ToString(String.Format("{0} {1}", getDateFormat(), getTimeFormat()));
        }

        public DateTime returnDT(string sDate, string sTime)
        {
            DateTime dt;
            DateTime d = DateTime.MinValue;
            DateTime t = DateTime.MinValue;

            // TryParse leaves MinValue on failure, so a bad date gives the MinValue date part and
            // a bad time gives midnight. The two parts are rejoined as short strings and parsed
            // again, keeping only what the short patterns show.
            DateTime.TryParse(sDate, out d);
            DateTime.TryParse(sTime, out t);

            dt = DateTime.Parse(string.Format("{0} {1}", d.ToShortDateString(), t.ToShortTimeString()));
            return dt;
        }

        public string DateToString(DateTime oDate)
        {
            return oDate.ToString(getDateFormat());
        }

        public string ReturnDatabaseDateTime(string mDateTimeToConvert)
        {
            String sDT;
            try
            {
                // The input is read with the shared display format and written in the SQL pattern;
                // any parse failure gives an empty string instead of an exception.
                DateTime dt = DateTime.Parse(mDateTimeToConvert, QSCommonEnv.DateTimeFormat);
                sDT = Convert.ToDateTime(dt).ToString(mSQLDateTimeFormat);
            }
            catch (Exception)
            {
                return "";
            }

            return sDT;
        }

        public string returnDBDateTime(DateTime value)
        {
            return value.ToString(mSQLDateTimeFormat);
        }

        /// <summary>
        /// Parses the HL7 format, falling back to the current culture. It returns MinValue on failure,
        /// which the convertdb methods show as empty.
        /// </summary>
        public DateTime HL7ConvertDateTime(String mDateTimeToConvert)
        {
            DateTime dt;
            try
            {
                // Exact parsing tries the 14-digit date-time pattern first, then the 8-digit
                // date-only pattern, before the looser culture parse.
                if (!DateTime.TryParseExact(mDateTimeToConvert, new[] { mHL7DateTimeFormat, mHL7DateFormat }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    dt = DateTime.Parse(mDateTimeToConvert);
            }
            catch
            {
                return DateTime.MinValue;
            }

            return dt;
        }

        public string HL7DateTime(DateTime value)
        {
            return value.ToString(mHL7DateTimeFormat);
        }

        public string HL7Date(DateTime value)
        {
            return value.ToString(mHL7DateFormat);
        }

        private string getDateFormat()
        {
            // Every display conversion in this class uses these two getters, so changing
            // QSCommonEnv.DateTimeFormat changes all output and the switch in CheckValidStrDate.
            return QSCommonEnv.DateTimeFormat.ShortDatePattern;
        }

        public string getTimeFormat()
        {
            return QSCommonEnv.DateTimeFormat.ShortTimePattern;
        }
    }
}
