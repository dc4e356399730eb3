/*
 * Holds one visitinsurance row: three field groups prefixed g, p and s, plus a workmanscomp flag.
 * It loads the row by idx from the client's MySQL database. Read runs one query through its own
 * MySqlClientProxy and hands the first matching row to SetClass, which builds the returned
 * instance.
 */
using MySqlClient;
using System;

using System.Linq;
using prineTia.Framework;
using System.Data;
using xLab.BsModel;
using xLab.Types;

namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// The p and s groups have the same fields (insname, insid, groupnumber, plancode,
    /// policynumber, name parts, dob, sex, relationship). The g group has address fields in place
    /// of the insname, insid and number fields.
    /// </summary>
    public class WebVisitInsurance
    {
        public Int32 idx { get; set; }
        public Int32 visit { get; set; }
        public String glastname { get; set; }
        public String gfirstname { get; set; }
        public String gmi { get; set; }
        /// <summary>
        /// gdob, pdob and sdob are filled through DbToDateTime rather than by a direct cast.
        /// </summary>
        public DateTime gdob { get; set; }
        public string gsex { get; set; }
        public String gaddr1 { get; set; }
        public String gaddr2 { get; set; }
        public String gcity { get; set; }
        public String gstate { get; set; }
        public String gzip { get; set; }
        public Int32 grelationship { get; set; }

        public Boolean workmanscomp { get; set; }

        public String pinsname { get; set; }
        public Int32 pinsid { get; set; }
        public String pgroupnumber { get; set; }
        public String pplancode { get; set; }
        public String ppolicynumber { get; set; }
        public String pfirstname { get; set; }
        public String plastname { get; set; }
        public String pmi { get; set; }
        public DateTime pdob { get; set; }
        public String psex { get; set; }
        public Int32 prelationship { get; set; }

        public String sinsname { get; set; }
        public Int32 sinsid { get; set; }
        public String sgroupnumber { get; set; }
        public String splancode { get; set; }
        public String spolicynumber { get; set; }
        public String sfirstname { get; set; }
        public String slastname { get; set; }
        public String smi { get; set; }
        public DateTime sdob { get; set; }
        public String ssex { get; set; }
        public Int32 srelationship { get; set; }
        /// <summary>
        /// Returns null when no row matches. When the query or the mapping throws, the exception
        /// goes on to the caller, so a database failure is not taken for a missing row.
        /// </summary>
        public WebVisitInsurance Read(String client, int idx_)
        {
            WebVisitInsurance rc = null;
            try
            {
                // The using block disposes the proxy also when DtQuery or SetClass throws, before
                // the exception is rethrown.
                using (var sql = new MySqlClientProxy(client))
                {
                    // idx_ is an int, so only its digits enter the SQL: idx_ = 42 gives Select *
                    // from visitinsurance Where idx = 42.
                    DataTable dt = sql.DtQuery($"Select * from visitinsurance Where idx = {idx_}");
                    // Only the first row is mapped; any further rows with the same idx are
                    // ignored.
                    if (dt.Rows.Count > 0) { rc = SetClass(dt.Rows[0]); }

                }
            }
            catch (Exception) { throw; }

            return rc;
        }
        /// <summary>
        /// Builds a fresh instance and leaves this one untouched. A .Value call on a null int
        /// column throws, and Read passes that on to its caller.
        /// </summary>
        WebVisitInsurance SetClass(DataRow row_)
        {
            WebVisitInsurance rc = new WebVisitInsurance
            {
                idx = row_.ToInt("idx", true).Value,
                visit = row_.ToInt("visit", false).Value,
                glastname = row_.ToDbString("glastname"),
                gfirstname = row_.ToDbString("gfirstname"),
                gmi = row_.ToDbString("gmi"),
                gaddr1 = row_.ToDbString("gaddr1"),
                gaddr2 = row_.ToDbString("gaddr2"),
                gcity = row_.ToDbString("gcity"),
                gstate = row_.ToDbString("gstate"),
                gdob = row_.DbToDateTime("gdob"),
                grelationship = row_.ToInt("grelationship", false).Value,
                gsex = row_.ToDbString("gsex"),
                gzip = row_.ToDbString("gzip"),
                pdob = row_.DbToDateTime("pdob"),
                pfirstname = row_.ToDbString("pfirstname"),
                plastname = row_.ToDbString("plastname"),
                pgroupnumber = row_.ToDbString("pgroupnumber"),
                pinsid = row_.ToInt("pinsid", false).Value,
                pinsname = row_.ToDbString("pinsname"),
                pmi = row_.ToDbString("pmi"),
                pplancode = row_.ToDbString("pplancode"),
                ppolicynumber = row_.ToDbString("ppolicynumber"),
                prelationship = row_.ToInt("prelationship", false).Value,
                psex = row_.ToDbString("psex"),
                sdob = row_.DbToDateTime("sdob"),
                sfirstname = row_.ToDbString("sfirstname"),
                slastname = row_.ToDbString("slastname"),
                sgroupnumber = row_.ToDbString("sgroupnumber"),
                sinsid = row_.ToInt("sinsid", false).Value,
                sinsname = row_.ToDbString("sinsname"),
                smi = row_.ToDbString("smi"),
                splancode = row_.ToDbString("splancode"),
                spolicynumber = row_.ToDbString("spolicynumber"),
                srelationship = row_.ToInt("srelationship", false).Value,
                ssex = row_.ToDbString("ssex"),
                workmanscomp = row_.ToBool("workmanscomp"),
            };
            return rc;
        }
    }
}
