/*
 * Looks up patients by building a filtered, paged SELECT from LookupData and running it against a
 * client's database through a MySQL proxy. The result table is turned into PortalPatient objects;
 * the SQL column aliases line up with PortalPatient's properties, including the private _dob.
 * LookupData must be assigned before the paged overload is called, and a lookup with no filter
 * returns an empty list without querying.
 */
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    public class PortalPatient: NotificationObject
    {
        public string MRN { get; set; }
        public string PatientName { get; set; }
        public string Gender { get; set; }
        System.DateTime _dob { get; set; }
        public string dob => _dob.ToDate(QSCommonEnv.DateTimeFormat);
    }

    public class PortalPatientLookupDTO
    {
        public string patient_mrn { get; set; }
        public string patient_lname { get; set; }
        public string patient_fname { get; set; }
        public string patient_sex { get; set; }
        public string patient_dob { get; set; }
        public System.DateTime _dob { get; set; }
    }

    public class PortalPatientRepository
    {
        public PortalPatientLookupDTO LookupData { get; set; }
        public System.Collections.Generic.List<PortalPatient> GetPatientDetails_List(int count)
        {
            return new System.Collections.Generic.List<PortalPatient>();
        }
        public System.Collections.Generic.List<PortalPatient> GetPatientDetailsList_FromQuery(PortalClientDto client_, string sql_)
        {
            // The return runs inside the using block, so the list is built before the proxy is
            // disposed.
            using (var mysql_ = new MySqlClient.MySqlClientProxy(client_.clientDb))
            {
                return mysql_.DtQuery(sql_).ConvertToList<PortalPatient>();
            }
        }
        public System.Collections.Generic.List<PortalPatient> GetPatientDetailsList_FromQuery(PortalClientDto client_, int offset_, int limit_)
        {
            // SetQuery reads LookupData directly, so a null LookupData throws here.
            var sql_ = SetQuery(LookupData, offset_, limit_);

            // An empty query means no filter was set, so the whole table is never fetched.
            if (string.IsNullOrWhiteSpace(sql_))
                return new System.Collections.Generic.List<PortalPatient>();

            using (var mysql_ = new MySqlClient.MySqlClientProxy(client_.clientDb))
            {
                return mysql_.DtQuery(sql_).ConvertToList<PortalPatient>();
            }
        }

        /// <summary>
        /// The first condition gets a WHERE prefix and later ones are joined with AND. For example,
        /// adding "a" then "b" gives WHERE a, then WHERE a AND b, each on its own line.
        /// </summary>
        private string AddToWhere(string data_, string where_)
        {
            if (string.IsNullOrWhiteSpace(where_))
            {
                where_ = 
                    @"
WHERE
    "+ data_ + @"
";
                return where_;
            }

            where_ =
                @"
" + where_ + @"
AND
    "+ data_ + @"
";
            return where_;
        }

        static string EscapeSql(string value_)
        {
            // Doubles backslashes and single quotes so the value stays inside a quoted literal, so
            // O'Brien becomes O''Brien. A null value yields null.
            return value_?.Replace("\\", "\\\\").Replace("'", "''");
        }

        string SetQuery(PortalPatientLookupDTO LookupData, int offset_, int limit_)
        {
            var sql_ = @"
SELECT patient_mrn AS 'MRN',
    CONCAT(patient_lname,',',patient_fname) AS 'PatientName',
    patient_initial AS 'Initial',
    patient_sex AS 'Gender',
    patient_dob AS '_dob'
FROM patient
";
            var where_ = string.Empty;
            if (!string.IsNullOrWhiteSpace(LookupData.patient_lname))
            {
                // The trailing % makes this a prefix match: "Smi" matches "Smith".
                where_ = AddToWhere("patient_lname LIKE '" + EscapeSql(LookupData.patient_lname) + "%'", where_);
            }
            if (!string.IsNullOrWhiteSpace(LookupData.patient_fname))
            {
                where_ = AddToWhere("patient_fname LIKE '" + EscapeSql(LookupData.patient_fname) + "%'", where_);
            }
            if (!string.IsNullOrWhiteSpace(LookupData.patient_sex))
            {
                where_ = AddToWhere("patient_sex = '" + EscapeSql(LookupData.patient_sex) + "'", where_);
            }
            // The filter is switched on by _dob, but its text comes from patient_dob, so a date
            // filter needs both set.
            if (LookupData._dob != System.DateTime.MinValue)
            {
                where_ = AddToWhere("patient_dob = '" + EscapeSql(LookupData.patient_dob) + "'", where_);
            }

            if (string.IsNullOrWhiteSpace(where_))
                return string.Empty;

            // The ordering comes before LIMIT/OFFSET, so pages follow last-name order.
            sql_ = sql_ + @"
" + where_ + @"
Order By patient_lname";

            // With limit 50 and offset 100 this appends LIMIT 50 OFFSET 100, returning rows 101 to
            // 150.
            sql_ = string.Format("{0}\r\nLIMIT {1} OFFSET {2}", sql_, limit_, offset_);
            return sql_;
        }
    }

}
