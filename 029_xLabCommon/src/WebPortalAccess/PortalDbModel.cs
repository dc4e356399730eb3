/*
 * Reads single patient and visit rows from a client's portal database into plain objects. Each
 * Read opens a MySqlClientProxy for the named client, runs one SELECT and maps the first returned
 * row through a private SetClass. When no row comes back, or anything throws, Read returns null.
 * Read is an instance method that returns a separate new object, so the instance it is called on
 * stays unchanged. eQueStatus holds one-letter status codes as string constants.
 */
using prineTia.Framework;
using System;
using System.Data;
using System.Linq;

namespace xLab.Common.WebPortalAccess
{
    public class eQueStatus
    {
        public const string Ordered = "O";
        public const string Collected = "C";
        public const string Sent = "S";
        public const string Error = "E";
    }

    /// <summary>
    /// Flat copy of one patient row; visits holds the integer column of that name, not visit
    /// objects.
    /// </summary>
    public class WebPatient
    {
        public int patient_id { get; set; }
        public string patient_mrn { get; set; }
        public string patient_ssn { get; set; }
        public DateTime patient_dob { get; set; }
        public string patient_sex { get; set; }
        public string patient_maiden { get; set; }
        public string patient_lname { get; set; }
        public string patient_fname { get; set; }
        public string patient_initial { get; set; }
        public int patient_race { get; set; }
        public int visits { get; set; }
        public string addr1 { get; set; }
        public string addr2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        public string homephone { get; set; }
        public string workphone { get; set; }
        public string cellphone { get; set; }
        public string email { get; set; }
        public string island { get; set; }

        /// <summary>
        /// The int id is formatted straight into the query; the first matching row is mapped, and a
        /// missing row or any error returns null.
        /// </summary>
        public WebPatient Read(string client, int patientid_)
        {
            WebPatient patient = null;
            try
            {
                using (var ms_ = new MySqlClient.MySqlClientProxy(client))
                {
                    var dt_ = ms_.DtQuery($"Select * from patient Where patient_id = {patientid_}");
                    if (dt_.Rows.Count > 0)
                        patient = SetClass(dt_.Rows[0]);

                }
            }
            catch (Exception ex)
            {

            }
            return patient;
        }

        /// <summary>
        /// Looks up by MRN; a null MRN is treated as an empty string, so it matches only a row
        /// whose MRN is empty.
        /// </summary>
        public WebPatient Read(string client, string mrn_)
        {
            WebPatient patient = null;
            try
            {
                using (var ms_ = new MySqlClient.MySqlClientProxy(client))
                {
                    // Backslashes and single quotes are each doubled before the value goes inside
                    // the quoted literal, so ab'c becomes ab''c and a\b becomes a\\b.
                    var safeMrn = (mrn_ ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
                    var dt_ = ms_.DtQuery("Select * from patient Where patient_mrn = '" + safeMrn + "'");
                    if (dt_.Rows.Count > 0)
                        patient = SetClass(dt_.Rows[0]);
                }
            }
            catch (Exception ex)
            {
            }

            return patient;
        }

        /// <summary>
        /// Required columns use .Value on nullable ints, so a null patient_id, patient_race or
        /// visits throws; the calling Read catches that and returns null.
        /// </summary>
        private WebPatient SetClass(DataRow row_)
        {
            var patient = new WebPatient
            {
                patient_id = row_.ToInt("patient_id").Value,
                patient_mrn = row_.ToDbString("patient_mrn"),
                patient_dob = row_.DbToDateTime("patient_dob"),
                patient_fname = row_.ToDbString("patient_fname"),
                patient_lname = row_.ToDbString("patient_lname"),
                patient_initial = row_.ToDbString("patient_initial"),
                patient_maiden = row_.ToDbString("patient_maiden"),
                patient_race = row_.ToInt("patient_race", false).Value,
                patient_sex = row_.ToDbString("patient_sex"),
                patient_ssn = row_.ToDbString("patient_ssn"),
                addr1 = row_.ToDbString("addr1"),
                addr2 = row_.ToDbString("addr2"),
                city = row_.ToDbString("city"),
                state = row_.ToDbString("state"),
                zip = row_.ToDbString("zip"),
                cellphone = row_.ToDbString("cellphone"),
                country = row_.ToDbString("country"),
                email = row_.ToDbString("email"),
                homephone = row_.ToDbString("homephone"),
                workphone = row_.ToDbString("workphone"),
                island = row_.ToDbString("island"),
                visits = row_.ToInt("visits", false).Value,

            };

            return patient;
        }
    }

    /// <summary>
    /// Flat copy of one visit row; patientid and sid are stored as plain ints, not as linked
    /// objects.
    /// </summary>
    public class WebVisit
    {
        public int idx { get; set; }
        public string height { get; set; }
        public string weight { get; set; }
        public string weightunits { get; set; }
        public int sid { get; set; }
        public int patientid { get; set; }
        public int insurance { get; set; }
        public DateTime createdatetime { get; set; }
        public int billingcode { get; set; }
        public DateTime admitdatetime { get; set; }
        public string visitid { get; set; }
        public string heightunits { get; set; }

        /// <summary>
        /// Reads by the visit table's idx; as with WebPatient, a missing row or any error yields
        /// null.
        /// </summary>
        public WebVisit Read(string client, int idx_)
        {
            WebVisit visit = null;
            try
            {
                using (var ms_ = new MySqlClient.MySqlClientProxy(client))
                {
                    var dt_ = ms_.DtQuery($"Select * from visit Where idx = {idx_}");
                    if (dt_.Rows.Count > 0)
                        visit = SetClass(dt_.Rows[0]);
                }
            }
            catch (Exception ex)
            {

            }
            return visit;
        }

        /// <summary>
        /// Matches on the visitid text column, escaped the same way as the patient MRN.
        /// </summary>
        public WebVisit Read(string client, string vid_)
        {
            WebVisit visit = null;
            try
            {
                using (var ms_ = new MySqlClient.MySqlClientProxy(client))
                {
                    var safeVid = (vid_ ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
                    var dt_ = ms_.DtQuery("Select * from visit Where visitid = '" + safeVid + "'");
                    if (dt_.Rows.Count > 0)
                        visit = SetClass(dt_.Rows[0]);
                }
            }
            catch (Exception ex)
            {

            }
            return visit;
        }

        /// <summary>
        /// A null in idx, sid, patientid, insurance or billingcode throws at .Value, and the
        /// calling Read returns null; the date columns go through DbToDateTime.
        /// </summary>
        private WebVisit SetClass(DataRow row_)
        {
            var visit = new WebVisit
            {
                idx = row_.ToInt("idx").Value,
                height = row_.ToDbString("height"),
                weight = row_.ToDbString("weight"),
                heightunits = row_.ToDbString("heightunits"),
                weightunits = row_.ToDbString("weightunits"),
                sid = row_.ToInt("sid", false).Value,
                patientid = row_.ToInt("patientid", false).Value,
                insurance = row_.ToInt("insurance", false).Value,
                createdatetime = row_.DbToDateTime("createdatetime"),
                billingcode = row_.ToInt("billingcode", false).Value,
                admitdatetime = row_.DbToDateTime("admitdatetime"),
                visitid = row_.ToDbString("visitid"),
            };
            return visit;
        }


    }
}
