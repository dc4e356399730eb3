/*
 * Maps rows from a client's MySQL tables onto plain objects for patients, visits, visit insurance,
 * samples, order_icd links, sample medications and orders. Each Read opens a MySqlClientProxy
 * named by the client argument and runs one select. It hands the first row, or every row for the
 * list readers, to a private mapping step that returns a new object; the instance Read is called
 * on is not changed. Every exception, including a failed conversion during mapping, is swallowed.
 * Single-row readers then return null, and list readers return whatever rows were added before the
 * failure. eQueStatus holds one-letter status codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Four one-character string codes; because they are const fields, they can be used in switch
    /// cases and attribute arguments.
    /// </summary>
    public class eQueStatus
    {
        public const string Ordered     = "O";
        public const string Collected   = "C";
        public const string Sent        = "S";
        public const string Error       = "E";

    }


    /// <summary>
    /// Read builds and returns a new instance and leaves the receiver untouched, so any instance,
    /// even an empty one, can be used just to perform the lookup.
    /// </summary>
    public class WebPatient
    {
        public int      patient_id      { get; set; }
        public string   patient_mrn     { get; set; }
        public string   patient_ssn     { get; set; }
        public DateTime patient_dob     { get; set; }
        public string   patient_sex     { get; set; }
        public string   patient_maiden  { get; set; }
        public string   patient_lname   { get; set; }
        public string   patient_fname   { get; set; }
        public string   patient_initial { get; set; }
        public int      patient_race    { get; set; }
        public int      visits          { get; set; }
        public string   addr1           { get; set; }
        public string   addr2           { get; set; }
        public string   city            { get; set; }
        public string   state           { get; set; }
        public string   zip             { get; set; }
        public string   country         { get; set; }
        public string   homephone       { get; set; }
        public string   workphone       { get; set; }
        public string   cellphone       { get; set; }
        public string   email           { get; set; }
		public string   island          { get; set; }

		/// <summary>
		/// The integer is formatted straight into the SQL text. Only the first matching row is
		/// mapped, and a missing patient or any error yields null.
		/// </summary>
		public WebPatient Read(string client, int patientid_)
        {
            WebPatient retval = null;
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from patient Where patient_id = {0}", patientid_));
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// The text is matched against patient_mrn.
        /// </summary>
        public WebPatient Read(string client, string mrn_)
        {
            WebPatient retval = null;
            try
            {
                // The value reaches the query as the @Mrn parameter, which is registered on the
                // proxy before the query that names it runs. If several rows match, only the first
                // is mapped.
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    mysql.AddWithValue("@Mrn", mrn_);
                    DataTable dt = mysql.DtQuery("Select * from patient Where patient_mrn = @Mrn");
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Each ToInt(...).Value throws InvalidOperationException when ToInt yields null, and the
        /// calling Read's catch turns that into a null result rather than a partly filled patient.
        /// </summary>
        private WebPatient SetClass(DataRow row_)
        {
            return new WebPatient()
            {
                patient_id      = row_.ToInt("patient_id", true).Value,
                patient_mrn     = row_.ToDbString("patient_mrn"),
                patient_dob     = row_.DbToDateTime("patient_dob"),
                patient_fname   = row_.ToDbString("patient_fname"),
                patient_lname   = row_.ToDbString("patient_lname"),
                patient_initial = row_.ToDbString("patient_initial"),
                patient_maiden  = row_.ToDbString("patient_maiden"),
                patient_race    = row_.ToInt("patient_race").Value,
                patient_sex     = row_.ToDbString("patient_sex"),
                patient_ssn     = row_.ToDbString("patient_ssn"),
                addr1           = row_.ToDbString("addr1"),
                addr2           = row_.ToDbString("addr2"),
                city            = row_.ToDbString("city"),
                state           = row_.ToDbString("state"),
                zip             = row_.ToDbString("zip"),
                cellphone       = row_.ToDbString("cellphone"),
                country         = row_.ToDbString("country"),
                email           = row_.ToDbString("email"),
                homephone       = row_.ToDbString("homephone"),
                workphone       = row_.ToDbString("workphone"),
				island			= row_.ToDbString("island"),
				visits			= row_.ToInt("visits").Value
			};
        }
    }

    /// <summary>
    /// Visit record; it can be looked up either by its numeric idx or by its visitid text.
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

        public WebVisit Read(string client, int idx_)
        {
            WebVisit retval = null;
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from visit Where idx = {0}", idx_));
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        public WebVisit Read(string client, string vid_)
        {
            WebVisit retval = null;
            try
            {
                // Backslashes are doubled before single quotes are doubled, so the value stays
                // inside the quoted literal: O'Neil\ becomes O''Neil\\. A null vid_ searches for
                // an empty visitid.
                string safeVid = (vid_ ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery("Select * from visit Where visitid = '" + safeVid + "'");
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Follows the same rule as the patient mapping: a null from ToInt makes .Value throw, and
        /// the calling Read returns null.
        /// </summary>
        private WebVisit SetClass(DataRow row_)
        {
            return new WebVisit()
            {
                idx = row_.ToInt("idx", true).Value,
                height = row_.ToDbString("height"),
                weight = row_.ToDbString("weight"),
                heightunits = row_.ToDbString("heightunits"),
                weightunits = row_.ToDbString("weightunits"),
                sid = row_.ToInt("sid").Value,
                patientid = row_.ToInt("patientid").Value,
                insurance = row_.ToInt("insurance").Value,
                createdatetime = row_.DbToDateTime("createdatetime"),
                billingcode = row_.ToInt("billingcode").Value,
                admitdatetime = row_.DbToDateTime("admitdatetime"),
                visitid = row_.ToDbString("visitid")
            };
        }
    }

    /// <summary>
    /// Insurance row tied to a visit through the visit column; each property is copied from the
    /// column of the same name.
    /// </summary>
    public class WebVisitInsurance
    {
        public int idx { get; set; }
        public int visit { get; set; }
        public string glastname { get; set; }
        public string gfirstname { get; set; }
        public string gmi { get; set; }
        public DateTime gdob { get; set; }
        public string gsex { get; set; }
        public string gaddr1 { get; set; }
        public string gaddr2 { get; set; }
        public string gcity { get; set; }
        public string gstate { get; set; }
        public string gzip { get; set; }
        public int grelationship { get; set; }
        public bool workmanscomp { get; set; }
        public string pinsname { get; set; }
        public int pinsid { get; set; }
        public string pgroupnumber { get; set; }
        public string pplancode { get; set; }
        public string ppolicynumber { get; set; }
        public string pfirstname { get; set; }
        public string plastname { get; set; }
        public string pmi { get; set; }
        public DateTime pdob { get; set; }
        public string psex { get; set; }
        public int prelationship { get; set; }
        public string sinsname { get; set; }
        public int sinsid { get; set; }
        public string sgroupnumber { get; set; }
        public string splancode { get; set; }
        public string spolicynumber { get; set; }
        public string sfirstname { get; set; }
        public string slastname { get; set; }
        public string smi { get; set; }
        public DateTime sdob { get; set; }
        public string ssex { get; set; }
        public int srelationship { get; set; }

        /// <summary>
        /// Looks up by the insurance row's own idx, not by the visit column, so a caller holding
        /// only a visit needs that row's idx first.
        /// </summary>
        public WebVisitInsurance Read(string client, int idx_)
        {
            WebVisitInsurance retval = null;
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from visitinsurance Where idx = {0}", idx_));
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// workmanscomp goes through ToBool. Every integer uses ToInt(...).Value and throws when
        /// ToInt yields null, which turns the whole read into null.
        /// </summary>
        private WebVisitInsurance SetClass(DataRow row_)
        {
            return new WebVisitInsurance()
            {
                idx = row_.ToInt("idx", true).Value,
                visit = row_.ToInt("visit").Value,
                glastname = row_.ToDbString("glastname"),
                gfirstname = row_.ToDbString("gfirstname"),
                gmi = row_.ToDbString("gmi"),
                gaddr1 = row_.ToDbString("gaddr1"),
                gaddr2 = row_.ToDbString("gaddr2"),
                gcity = row_.ToDbString("gcity"),
                gstate = row_.ToDbString("gstate"),
                gdob = row_.DbToDateTime("gdob"),
                grelationship = row_.ToInt("grelationship").Value,
                gsex = row_.ToDbString("gsex"),
                gzip = row_.ToDbString("gzip"),
                pdob = row_.DbToDateTime("pdob"),
                pfirstname = row_.ToDbString("pfirstname"),
                plastname = row_.ToDbString("plastname"),
                pgroupnumber = row_.ToDbString("pgroupnumber"),
                pinsid = row_.ToInt("pinsid").Value,
                pinsname = row_.ToDbString("pinsname"),
                pmi = row_.ToDbString("pmi"),
                pplancode = row_.ToDbString("pplancode"),
                ppolicynumber = row_.ToDbString("ppolicynumber"),
                prelationship = row_.ToInt("prelationship").Value,
                psex = row_.ToDbString("psex"),
                sdob = row_.DbToDateTime("sdob"),
                sfirstname = row_.ToDbString("sfirstname"),
                slastname = row_.ToDbString("slastname"),
                sgroupnumber = row_.ToDbString("sgroupnumber"),
                sinsid = row_.ToInt("sinsid").Value,
                sinsname = row_.ToDbString("sinsname"),
                smi = row_.ToDbString("smi"),
                splancode = row_.ToDbString("splancode"),
                spolicynumber = row_.ToDbString("spolicynumber"),
                srelationship = row_.ToInt("srelationship").Value,
                ssex = row_.ToDbString("ssex"),
                workmanscomp = row_.ToBool("workmanscomp")
            };
        }
    }

    public class WebSample
    {
        public int      sid                 { get; set; }
        public string   sample_id           { get; set; }
        public int      visit_id            { get; set; }
        public int      patient_id          { get; set; }
        public string   placer              { get; set; }
        public string   filler              { get; set; }
        public bool     fasting             { get; set; }
        public string   status              { get; set; }
        public DateTime dtcollected         { get; set; }
        public int      collectedby         { get; set; }
        public DateTime dtordered           { get; set; }
        public int      orderedby           { get; set; }
        public DateTime dtsent              { get; set; }
        public int      ordering_provider   { get; set; }

        /// <summary>
        /// Filled from the report column by ToByte; it stays null on an instance that no mapping
        /// has filled.
        /// </summary>
        public byte[] report = null;

        /// <summary>
        /// The integer sid is formatted into the SQL; no row, or any error, gives null.
        /// </summary>
        public WebSample Read(string client, int sid_)
        {
            WebSample retval = null;
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from sample Where sid = {0}", sid_));
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Matches the stored placer column only. A sample whose placer is blank is shown with its
        /// sample_id after mapping, but it is not found here by that sample_id.
        /// </summary>
        public WebSample Read(string client, string placer_)
        {
            WebSample retval = null;
            try
            {
                // Uses the same escaping as the visit lookup: backslashes are doubled first, then
                // quotes, and null becomes a search for empty text.
                string safePlacer = (placer_ ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery("Select * from sample Where placer = '" + safePlacer + "'");
                    if (dt.Rows.Count > 0) retval = SetClass(dt.Rows[0]);
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Mixes helper conversions with direct casts. fasting, dtcollected and dtordered are
        /// unboxed straight from the row, so a DBNull in any of them throws InvalidCastException
        /// and Read returns null. orderedby and ordering_provider fall back to -1 instead.
        /// </summary>
        private WebSample SetClass(DataRow row_)
        {
            WebSample retval = new WebSample();
            retval.sid = row_.ToInt("sid", true).Value;
            retval.sample_id = row_.ToDbString("sample_id");
            retval.visit_id = row_.ToInt("visit_id", true).Value;
            retval.patient_id = row_.ToInt("patient_id", true).Value;
            retval.placer = row_.ToDbString("placer");
            retval.filler = row_.ToDbString("filler");
            retval.fasting = (bool)row_["fasting"];
            retval.status = row_.ToDbString("status");
            retval.dtcollected = (DateTime)row_["dtcollected"];
            retval.collectedby = row_.ToInt("collectedby", true).Value;
            retval.dtordered = (DateTime)row_["dtordered"];
            retval.orderedby = row_.ToInt("orderedby", true) ?? -1;
            retval.dtsent = row_.DbToDateTime("dtsent");
            // The DBNull check runs before ToInt, so .Value is reached only for a non-null column.
            retval.ordering_provider = (row_["ordering_provider"] != DBNull.Value) ? row_.ToInt("ordering_provider", true).Value : -1;
            retval.report = row_.ToByte("report");

            // A blank placer falls back to sample_id: placer "" with sample_id "S100" gives placer
            // "S100", so callers get a placer whenever sample_id has text.
            if (string.IsNullOrWhiteSpace(retval.placer)) retval.placer = retval.sample_id;

            return retval;
        }
    }

    /// <summary>
    /// Row from order_icd; Read returns every row whose order_icd_oid matches.
    /// </summary>
    public class OrderIcd
    {
        public int order_icd_idx { get; set; }
        public int order_icd_oid { get; set; }
        public int order_icd_icd { get; set; }

        public List<OrderIcd> Read(string client, int oid_)
        {
            // The list is created before the query, so a failure returns an empty list, or the
            // rows mapped before the failing one, and never null.
            List<OrderIcd> retval = new List<OrderIcd>();
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from order_icd Where order_icd_oid = {0}", oid_));
                    foreach (DataRow row in dt.Rows) retval.Add(SetClass(row));
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }

        private OrderIcd SetClass(DataRow row_)
        {
            return new OrderIcd()
            {
                order_icd_icd = row_.ToInt("order_icd_icd", true).Value,
                order_icd_idx = row_.ToInt("order_icd_idx", true).Value,
                order_icd_oid = row_.ToInt("order_icd_oid", true).Value
            };
        }
    }

    /// <summary>
    /// Rows from sample_meds for one sample; the mapping is done inline in Read.
    /// </summary>
    public class WebSampleMeds
    {
        public int smed_idx { get; set; }
        public int smed_sample_id { get; set; }
        public int smed_med { get; set; }
        public int smed_hrs { get; set; }

        /// <summary>
        /// Filters on smed_sample_id with sid_ formatted into the SQL. As with the order_icd
        /// reader, errors yield an empty or partial list, never null.
        /// </summary>
        public List<WebSampleMeds> Read(string client, int sid_)
        {
            List<WebSampleMeds> retval = new List<WebSampleMeds>();
            try
            {
                using (MySqlClient.MySqlClientProxy mysql = new MySqlClient.MySqlClientProxy(client))
                {
                    DataTable dt = mysql.DtQuery(string.Format("Select * from sample_meds Where smed_sample_id = {0}", sid_));
                    foreach (DataRow row in dt.Rows)
                    {
                        WebSampleMeds mtmp = new WebSampleMeds()
                        {
                            smed_idx = row.ToInt("smed_idx", true).Value,
                            smed_sample_id = row.ToInt("smed_sample_id", true).Value,
                            smed_med = row.ToInt("smed_med", true).Value,
                            smed_hrs = row.ToInt("smed_hrs", true).Value
                        };
                        retval.Add(mtmp);
                    }
                }
            }
            catch (Exception)
            {
            }
            return retval;
        }
    }

    public class WebOrders
    {
        public int order_id { get; set; }
        public int sample_sid { get; set; }
        public int test { get; set; }       
        public DateTime requested_timestamp { get; set; }
        public int requestor_identifier { get; set; }
        public DateTime collected_timestamp { get; set; }
        public int collector_identifier { get; set; }
        public DateTime received_timestamp { get; set; }
        public DateTime reported_timestamp { get; set; }
        public string specimen_source { get; set; }
        public int ordering_provider { get; set; }
        public string status { get; set; }
        public bool fasting { get; set; }

        /// <summary>
        /// fasting is unboxed directly, so a DBNull fasting column throws InvalidCastException. The
        /// integers throw through .Value when ToInt yields null.
        /// </summary>
        private WebOrders SetClass(DataRow row_)
        {
            return new WebOrders()
            {
                order_id                = row_.ToInt("order_id", true).Value,
                sample_sid              = row_.ToInt("sample_sid").Value,
                test                    = row_.ToInt("test").Value,
                received_timestamp      = row_.DbToDateTime("received_timestamp"),
                requested_timestamp     = row_.DbToDateTime("requested_timestamp"),
                collected_timestamp     = row_.DbToDateTime("collected_timestamp"),
                reported_timestamp      = row_.DbToDateTime("reported_timestamp"),
                requestor_identifier    = row_.ToInt("requestor_identifier").Value,
                collector_identifier    = row_.ToInt("collector_identifier").Value,
                specimen_source         = row_.ToDbString("specimen_source"),
                ordering_provider       = row_.ToInt("ordering_provider").Value,
                status                  = row_.ToDbString("status"),
                fasting                 = (bool)row_["fasting"]
            };
        }
    }

}
