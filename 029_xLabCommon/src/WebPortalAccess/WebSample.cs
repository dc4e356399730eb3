/*
 * Maps rows of a per-client MySQL database onto plain record classes and writes some of them back.
 * It also holds a PBKDF2 password hasher and a routine that copies AOE questions into each client
 * database. Each Read opens its own MySqlClientProxy for the client key it is given and runs one
 * query. It turns matching DataRows into new instances through a private SetClass, and gives back
 * null or an empty list when nothing matches or anything throws. InsertOrUpdate looks a row up by
 * its code, then builds an INSERT or an UPDATE from one shared SET list and writes the row's key
 * back onto the object it was passed. GlobalUpdate works per client: it syncs questions, reloads
 * them, then syncs the test-question links that depend on the reloaded list.
 */
using MySqlClient;
using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using prineTia.Framework;
using System.Data;
using xLab.BsModel;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Read never fills the instance it is called on; it builds and returns a new WebSample, so the
    /// caller must use the return value.
    /// </summary>
    public class WebSample
    {
        /// <summary>
        /// sid is the key Read(client, int) filters on; sample_id is a separate string column that
        /// SetClass also uses in place of a blank placer.
        /// </summary>
        public int sid { get; set; }
        public string sample_id { get; set; }
       public int visit_id { get; set; }
        public int patient_id { get; set; }
        public string placer { get; set; }
        public string filler { get; set; }
        public bool fasting { get; set; }
        public string status { get; set; }
        public DateTime dtcollected { get; set; }
        public int collectedby { get; set; }
        public DateTime dtordered { get; set; }
        public int orderedby { get; set; }
        public DateTime dtsent { get; set; }
        public int ordering_provider { get; set; }
        public byte[] report;

        /// <summary>
        /// sid_ is an int, so only its digits go into the SQL text: sid_ = 57 gives Select * from
        /// sample Where sid = 57. Only the first returned row is mapped. Any exception, from the
        /// connection, the query or SetClass, ends in null, just as a missing row does.
        /// </summary>
        public WebSample Read(string client, int sid_)
        {
            WebSample rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery($"Select * from sample Where sid = {sid_}");
                    if (dt.Rows.Count > 0) { rc = SetClass(dt.Rows[0]); }
                }
            }
            catch (Exception) { }
            return rc;
        }
        /// <summary>
        /// The placer text sits inside a quoted literal, so backslashes and single quotes are both
        /// doubled: O'Brien becomes 'O''Brien'. The comparison is against the stored column, so a
        /// sample whose placer column is blank is not found by the sample_id that SetClass reports
        /// as its placer.
        /// </summary>
        public WebSample Read(string client, string placer_)
        {
            WebSample rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery("Select * from sample Where placer = '" + placer_?.Replace("\\", "\\\\").Replace("'", "''") + "'");
                    if (dt.Rows.Count > 0) { rc = SetClass(dt.Rows[0]); }
                }
            }
            catch (Exception) { }
            return rc;
        }

        /// <summary>
        /// Every int read through .Value throws when ToInt yields no value, and the direct casts of
        /// fasting, dtcollected and dtordered throw on DBNull. Read catches these and returns null.
        /// orderedby and ordering_provider instead fall back to -1 when empty.
        /// </summary>
        WebSample SetClass(DataRow row_)
        {

            WebSample rc = new WebSample
            {
                sid = row_.ToInt("sid", true).Value,
                sample_id = row_.ToDbString("sample_id"),
                visit_id = row_.ToInt("visit_id", true).Value,
                patient_id = row_.ToInt("patient_id", true).Value,
                placer = row_.ToDbString("placer"),
                filler = row_.ToDbString("filler"),
                fasting = (bool)row_["fasting"],
                status = row_.ToDbString("status"),
                dtcollected = (DateTime)row_["dtcollected"],
                collectedby = row_.ToInt("collectedby", true).Value,
                dtordered = (DateTime)row_["dtordered"],
                orderedby = row_.ToInt("orderedby", true).HasValue ? row_.ToInt("orderedby", true).Value : -1,
                dtsent = row_.DbToDateTime("dtsent"),
                ordering_provider = row_["ordering_provider"] != DBNull.Value ? row_.ToInt("ordering_provider", true).Value : -1,
                report = row_.ToByte("report"),
            };
            // A null, empty or whitespace placer is replaced by sample_id, so callers see an
            // identifier there whenever sample_id is set.
            if (string.IsNullOrWhiteSpace(rc.placer)) rc.placer = rc.sample_id;
            return rc;
        }
    }

    /// <summary>
    /// Rows of order_icd for one order; Read returns every match, not just the first.
    /// </summary>
    public class OrderIcd
    {
        public int order_icd_idx { get; set; }
        public int order_icd_oid { get; set; }
        public int order_icd_icd { get; set; }

        /// <summary>
        /// Gives an empty list when nothing matches. If a row fails to map partway through, the
        /// exception is swallowed and the rows added before it are still returned, so a short list
        /// does not prove the table has no more rows.
        /// </summary>
        public List<OrderIcd> Read(string client, int oid_)
        {
            List<OrderIcd> rc = new List<OrderIcd>();

            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery($"Select * from order_icd Where order_icd_oid = {oid_}");
                    foreach (DataRow item in dt.Rows)
                    {
                        rc.Add(SetClass(item));
                    }
                }
            }
            catch (Exception) { }
            return rc;
        }
        OrderIcd SetClass(DataRow row_)
        {
            OrderIcd rc = new OrderIcd
            {
                order_icd_icd = row_.ToInt("order_icd_icd", true).Value,
                order_icd_idx = row_.ToInt("order_icd_idx", true).Value,
                order_icd_oid = row_.ToInt("order_icd_oid", true).Value,
            };
            return rc;
        }
    }
    public class WebSampleMeds
    {
        public Int32 smed_idx { get; set; }
        public Int32 smed_sample_id { get; set; }
        public Int32 smed_med { get; set; }
        public Int32 smed_hrs { get; set; }

        /// <summary>
        /// Works like OrderIcd.Read: every row whose smed_sample_id equals sid_ is mapped inline,
        /// and a failure mid-loop returns the rows collected so far.
        /// </summary>
        public List<WebSampleMeds> Read(string client, int sid_)
        {
            List<WebSampleMeds> rc = new List<WebSampleMeds>();
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery($"Select * from sample_meds Where smed_sample_id = {sid_}");
                    foreach (DataRow item in dt.Rows)
                    {
                        WebSampleMeds fd = new WebSampleMeds
                        {
                            smed_idx = item.ToInt("smed_idx", true).Value,
                            smed_sample_id = item.ToInt("smed_sample_id", true).Value,
                            smed_med = item.ToInt("smed_med", true).Value,
                            smed_hrs = item.ToInt("smed_hrs", true).Value
                        };
                        rc.Add(fd);
                    }

                }
            }
            catch (Exception) { }
            return rc;
        }
    }
    #region - orders -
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
        /// Each int column goes through .Value, so a null in any of them throws. The four
        /// timestamps go through DbToDateTime instead, and fasting is cast directly, which throws
        /// on DBNull.
        /// </summary>
        WebOrders SetClass(DataRow row_)
        {
            WebOrders rc = new WebOrders
            {
                order_id = row_.ToInt("order_id", true).Value,
                sample_sid = row_.ToInt("sample_sid", false).Value,
                test = row_.ToInt("test", false).Value,
                received_timestamp = row_.DbToDateTime("received_timestamp"),
                requested_timestamp = row_.DbToDateTime("requested_timestamp"),
                collected_timestamp = row_.DbToDateTime("collected_timestamp"),
                reported_timestamp = row_.DbToDateTime("reported_timestamp"),
                requestor_identifier = row_.ToInt("requestor_identifier", false).Value,
                collector_identifier = row_.ToInt("collector_identifier", false).Value,
                specimen_source = row_.ToDbString("specimen_source"),
                ordering_provider = row_.ToInt("ordering_provider", false).Value,
                status = row_.ToDbString("status"),
                fasting = (bool)row_["fasting"],
            };
            return rc;
        }
    }
    #endregion
    #region - Test -
    /// <summary>
    /// Rows are fetched by ts_id or ts_code in Read, but InsertOrUpdate decides between insert and
    /// update by ts_code alone.
    /// </summary>
    public class SysTests
    {
        public Int32 ts_id { get; set; }
        public Int32 ts_order { get; set; }
        public String ts_name { get; set; }
        public String ts_code { get; set; }
        public String ts_container { get; set; }
        public String ts_instructions { get; set; }
        /// <summary>
        /// With several matching rows the loop overwrites rc each time, so the last one wins; with
        /// none, or on any exception, the result is null.
        /// </summary>
        public SysTests Read(String client, Int32 testid_)
        {
            SysTests rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery($"Select * from systests where ts_id={testid_} ");
                    foreach (DataRow item in dt.Rows)
                    {
                        rc = SetClass(item);
                    }
                }
            }
            catch (Exception) { }
            return rc;
        }

        /// <summary>
        /// ts_code is escaped as in WebSample.Read before quoting, so a\b is sent as 'a\\b'.
        /// </summary>
        public SysTests Read(String client, String tcode_)
        {
            SysTests rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery("Select * from systests where ts_code='" + tcode_?.Replace("\\", "\\\\").Replace("'", "''") + "' ");
                    foreach (DataRow item in dt.Rows)
                    {
                        rc = SetClass(item);
                    }
                }
            }
            catch (Exception) { }
            return rc;
        }
        /// <summary>
        /// Returns every systests row in the order the server gives them; on a failure partway
        /// through, the rows mapped so far are returned.
        /// </summary>
        public List<SysTests> read(String client)
        {
            List<SysTests> lst = new List<SysTests>();
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery("Select * from systests ");
                    foreach (DataRow item in dt.Rows)
                    {
                        lst.Add(SetClass(item));
                    }
                }
            }
            catch (Exception) { }
            return lst;
        }

        /// <summary>
        /// ts_code is the match key. When a row with that code exists, it is updated and ts_.ts_id
        /// is overwritten with its id, whatever ts_id held before. Failures are swallowed, so the
        /// caller gets no signal and ts_id may keep its old value.
        /// </summary>
        public void InsertOrUpdate(string client, SysTests ts_)
        {
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    int id = sql.GetScalarInt("Select ts_id From systests Where ts_code='" + ts_.ts_code?.Replace("\\", "\\\\").Replace("'", "''") + "'");
                    // The code treats -1 from GetScalarInt as no existing row with this code.
                    if (id == -1)
                    {
                        string strQuery = SetParameters(ts_, sql, "Insert Into systests ", true);
                        // The value Insert returns becomes ts_id on the caller's object.
                        ts_.ts_id = sql.Insert(strQuery);
                    }
                    else
                    {
                        // ts_id has to be set before SetParameters runs, because the UPDATE's
                        // Where clause is built from Dto_.ts_id.
                        ts_.ts_id = id;
                        String strQuery = SetParameters(ts_, sql, "Update systests ", false);
                        sql.NonQuery(strQuery);
                    }
                }
            }
            catch (Exception) { }
        }
        SysTests SetClass(DataRow row_)
        {
            SysTests rc = new SysTests
            {
                ts_id = row_.ToInt("ts_id", true).Value,
                ts_order = row_.ToInt("ts_order", true).Value,
                ts_name = row_.ToDbString("ts_name"),
                ts_code = row_.ToDbString("ts_code"),
                ts_container = row_.ToDbString("ts_container"),
                ts_instructions = row_.ToDbString("ts_instructions"),
            };
            return rc;
        }
        /// <summary>
        /// Builds one SET list for both statements, since MySQL accepts INSERT INTO t SET col =
        /// value as well as UPDATE t SET. With fNew false the text reads Update systests  Set
        /// ts_order = ... ,ts_name = ... Where ts_id = ...; with fNew true the Where clause is left
        /// off.
        /// </summary>
        String SetParameters(SysTests Dto_, MySqlClientProxy dbSQL, String sQuery, Boolean fNew)
        {
            // Clearing first leaves the proxy holding only the values added below.
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set ts_order = " + dbSQL.SetAndAdd("@Torder", Dto_.ts_order, dbSQL);
            sQuery = sQuery + " ,ts_name = " + dbSQL.SetAndAdd("@Name", Dto_.ts_name, dbSQL);
            sQuery = sQuery + " ,ts_code = " + dbSQL.SetAndAdd("@Code", Dto_.ts_code, dbSQL);
            sQuery = sQuery + " ,ts_container = " + dbSQL.SetAndAdd("@Container", Dto_.ts_container, dbSQL);
            sQuery = sQuery + " ,ts_instructions = " + dbSQL.SetAndAdd("@Instructions", Dto_.ts_instructions, dbSQL);
            if (!fNew) sQuery = sQuery + " Where ts_id = " + dbSQL.SetAndAdd("@IDX", Dto_.ts_id, dbSQL);
            return sQuery;
        }
    }
    #endregion
    #region - Billing Type -
    public class WebBillingType
    {
        public int idx { get; set; }
        public string code { get; set; }
        public string desc { get; set; }

        /// <summary>
        /// Works like SysTests.Read; code is quoted and escaped the same way, and with several
        /// matches the last row wins.
        /// </summary>
        public WebBillingType Read(string client, string code_)
        {
            WebBillingType rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery("Select * from billingtype Where `code` = '" + code_?.Replace("\\", "\\\\").Replace("'", "''") + "'");
                    foreach (DataRow item in dt.Rows)
                        rc = SetClass(item);
                }
            }
            catch (Exception) { }
            return rc;
        }
        public WebBillingType Read(String client, Int32 idx_)
        {
            WebBillingType rc = null;
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    DataTable dt = sql.DtQuery($"Select * from billingtype Where idx = {idx_}");
                    foreach (DataRow item in dt.Rows)
                    {
                        rc = SetClass(item);
                    }
                }
            }
            catch (Exception) { }
            return rc;
        }
        /// <summary>
        /// Works like SysTests.InsertOrUpdate: code decides between insert and update, and bt_.idx
        /// ends up holding the row's key.
        /// </summary>
        public void InsertOrUpdate(string client, WebBillingType bt_)
        {
            try
            {
                using (var sql = new MySqlClientProxy(client))
                {
                    int id = sql.GetScalarInt("Select idx From billingtype Where `code`='" + bt_.code?.Replace("\\", "\\\\").Replace("'", "''") + "'");
                    if (id == -1)
                    {
                        string strQuery = SetParameters(bt_, sql, "Insert Into billingtype ", true);
                        bt_.idx = sql.Insert(strQuery);
                    }
                    else
                    {
                        bt_.idx = id;
                        String strQuery = SetParameters(bt_, sql, "Update billingtype ", false);
                        sql.NonQuery(strQuery);
                    }
                }
            }
            catch (Exception) { }
        }
        WebBillingType SetClass(DataRow row_)
        {
            WebBillingType rc = new WebBillingType
            {
                idx = row_.ToInt("idx", true).Value,
                code = row_.ToDbString("code"),
                desc = row_.ToDbString("desc"),
            };
            return rc;
        }
        /// <summary>
        /// Uses the same SET-list scheme as SysTests.SetParameters. desc needs backticks because
        /// DESC is a MySQL keyword.
        /// </summary>
        String SetParameters(WebBillingType Dto_, MySqlClientProxy dbSQL, String sQuery, Boolean fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set `code` = " + dbSQL.SetAndAdd("@Code", Dto_.code, dbSQL);
            sQuery = sQuery + " ,`desc` = " + dbSQL.SetAndAdd("@Desc", Dto_.desc, dbSQL);
            if (!fNew) sQuery = sQuery + " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            return sQuery;
        }
    }
    #endregion
    #region - accessories -
    public class ClientInfo
    {
        public int idx { get; set; }
        public string clientid { get; set; }
        public string clientname { get; set; }
        public string clientaddr1 { get; set; }
        public string clientaddr2 { get; set; }
        public string clientcity { get; set; }
        public string clientstate { get; set; }
        public string clientzip { get; set; }
        public string clientphone { get; set; }
        public string clientfax { get; set; }
        public string clientemail { get; set; }

    }
    public class WebInsurance
    {
        public int idx { get; set; }
        public string name { get; set; }
        public string addr1 { get; set; }
        public string addr2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string phone { get; set; }
        public string fax { get; set; }
        public string contact { get; set; }
    }
    #endregion
    /// <summary>
    /// A stored hash has the form "iterations:base64 salt:base64 hash". With the constants here
    /// that is 100000 iterations, a 24-byte salt and a 20-byte PBKDF2 output.
    /// </summary>
    public class PasswordHash
    {
        public const int HashByteSize = 20;
        public const int SaltByteSize = 24;
        public const int Pbkdf2Iterations = 100000;
        public const int IterationIndex = 0;
        public const int SaltIndex = 1;
        public const int Pbkdf2Index = 2;
        private const char delimiter = ':';

        /// <summary>
        /// Each call draws a fresh salt, so hashing the same password twice gives different
        /// strings. A result is 100000, a 32-character Base64 salt (24 bytes) and a 28-character
        /// Base64 hash (20 bytes, ending in one = pad), joined by colons.
        /// </summary>
        public static string HashPassword(string password)
        {
            System.Security.Cryptography.RNGCryptoServiceProvider cspr = new System.Security.Cryptography.RNGCryptoServiceProvider();
            byte[] bySalt = new byte[SaltByteSize];
            cspr.GetBytes(bySalt);

            byte[] bytHash = GetPbkdf2Bytes(password, bySalt, Pbkdf2Iterations, HashByteSize);
            return Pbkdf2Iterations + ":" + Convert.ToBase64String(bySalt) + ":" +  Convert.ToBase64String(bytHash);
        }

        /// <summary>
        /// The iteration count, salt and hash length all come from the stored string, so hashes
        /// written with other settings still verify. A string with fewer than three parts, a
        /// non-numeric count or bad Base64 throws to the caller, because nothing is caught here.
        /// </summary>
        public static bool ValidatePassword(string password, string correctHash)
        {
            char[] delimiter = { ':' };
            string[] split = correctHash.Split(delimiter);
            int iterations = int.Parse(split[IterationIndex]);
            byte[] salt = Convert.FromBase64String(split[SaltIndex]);
            byte[] hash = Convert.FromBase64String(split[Pbkdf2Index]);

            // hash.Length, not HashByteSize, sets the output size, so a stored 32-byte hash is
            // compared against 32 derived bytes.
            byte[] testHash = GetPbkdf2Bytes(password, salt, iterations, hash.Length);
            return SlowEquals(hash, testHash);
        }
        /// <summary>
        /// Goes through every byte up to the shorter length without stopping at the first
        /// difference, so the time taken does not depend on where the arrays differ.
        /// </summary>
        private static bool SlowEquals(byte[] a, byte[] b)
        {
            // Different lengths already make diff nonzero: 20 ^ 19 = 7, so the result is false
            // however the bytes compare.
            uint diff = (uint)a.Length ^ (uint)b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
                diff |= (uint)(a[i] ^ b[i]);
            return diff == 0;
        }

        /// <summary>
        /// This Rfc2898DeriveBytes constructor uses HMAC-SHA1. The iteration count is set after
        /// construction and before GetBytes, which is what makes the requested count take effect.
        /// </summary>
        private static byte[] GetPbkdf2Bytes(string password, byte[] salt, int iterations, int outputBytes)
        {
            System.Security.Cryptography.Rfc2898DeriveBytes pbkdf2 = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
            pbkdf2.IterationCount = iterations;
            return pbkdf2.GetBytes(outputBytes);
        }
    }
    #region - Web AOE Questions -
    /// <summary>
    /// aoeq_code is what GlobalUpdate matches portal questions on, and aoeq_uid is the value that
    /// WebPortalAoeTestQ.aoetq_question_uid refers to.
    /// </summary>
    public class WebPortalAoeQ
    {
        public int? aoeq_id { get; set; }
        public string aoeq_code { get; set; }
        public string aoeq_text { get; set; }
        public eAoeqUI aoeq_ui { get; set; }
        public string aoeq_options { get; set; }
        public bool aoeq_shared { get; set; }
        public long aoeq_uid { get; set; }

        /// <summary>
        /// GlobalUpdate leaves new entries at NORMAL and marks updated ones CHANGED before passing
        /// them to PortalAoeQModel.InsertOrUpdate.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.NORMAL;
    }
    /// <summary>
    /// Links a question, by its uid, to a test id; GlobalUpdate finds existing links by that pair.
    /// </summary>
    public class WebPortalAoeTestQ
    {
        public int? aoetq_id { get; set; }
        public long aoetq_question_uid { get; set; }
        public int? aoetq_test_id { get; set; }
        public bool aoetq_required { get; set; }


        /// <summary>
        /// GlobalUpdate fills this from the source question's code when it creates a link.
        /// </summary>
        public string aoeCode { get; set; }
        public eStatus Status { get; set; } = eStatus.NORMAL;
    }
    public class WebPortalAoeResponse
    {
        public int? aoer_id { get; set; }
        public int? aoer_order_id { get; set; }
        public int? aoer_question_uid { get; set; }
        public string aoer_response { get; set; }


        public eStatus Status { get; set; } = eStatus.NORMAL;
    }

    public class PortalGlobalAoeUpdateModel
    {
        /// <summary>
        /// Has no try block, so a failure in any client's lookups or writes propagates and stops
        /// the remaining clients; otherwise it returns true. It only adds or updates: portal
        /// questions or links with no counterpart in the source are left as they are.
        /// </summary>
        public static bool GlobalUpdate()
        {
            List<WebPortalAoeQ> lAoeQ = new List<WebPortalAoeQ>();
            List<PortalClientsDto> lClients = PortalClientsModel.ReadAllClients();
            foreach (var itm in lClients)
            {
                if (itm.client_id == "_Def") continue;
                // The client is loaded again through FromClientId, and its aoeq, aoetq and
                // systests lists drive everything below.
                PortalClientsDto tclient = PortalClientsModel.FromClientId(itm.client_id);
                // The pending list is reset for each client, so entries from the previous client
                // are not written again.
                lAoeQ = new List<WebPortalAoeQ>();
                var lAoe = AoeModel.ReadAll();
                foreach (var xaoeq in lAoe)
                {
                    var paoeq = tclient.aoeq.Find(q => q.aoeq_code == xaoeq.aoecode);
                    if (paoeq == null)
                    {
                        paoeq = new WebPortalAoeQ
                        {
                            aoeq_code = xaoeq.aoecode,
                            aoeq_text = xaoeq.aoequestion,
                            aoeq_options = xaoeq.aoeoptions,
                            aoeq_shared = xaoeq.aoeshared,
                            aoeq_uid = xaoeq.aoe_uid
                        };
                        // Type codes map onto eAoeqUI, with TX and RTB both becoming TX. Any other
                        // code leaves aoeq_ui at the enum's default value.
                        switch (xaoeq.aoetype)
                        {
                            case "DD": paoeq.aoeq_ui = eAoeqUI.DD; break;
                            case "TX":
                            case "RTB": paoeq.aoeq_ui = eAoeqUI.TX; break;
                            case "DT": paoeq.aoeq_ui = eAoeqUI.DT; break;
                            case "TM": paoeq.aoeq_ui = eAoeqUI.TM; break;
                            case "CK": paoeq.aoeq_ui = eAoeqUI.CK; break;
                            case "PH": paoeq.aoeq_ui = eAoeqUI.PH; break;
                        }
                        lAoeQ.Add(paoeq);
                    }
                    else
                    {
                        // An existing question is sent only when its text, options, shared flag or
                        // uid differs; aoeq_ui is neither compared nor rewritten here.
                        if (paoeq.aoeq_text != xaoeq.aoequestion || paoeq.aoeq_options != xaoeq.aoeoptions || paoeq.aoeq_shared != xaoeq.aoeshared || paoeq.aoeq_uid != xaoeq.aoe_uid)
                        {
                            paoeq.aoeq_text = xaoeq.aoequestion;
                            paoeq.aoeq_options = xaoeq.aoeoptions;
                            paoeq.aoeq_shared = xaoeq.aoeshared;
                            paoeq.aoeq_uid = xaoeq.aoe_uid;
                            paoeq.Status = eStatus.CHANGED;
                            lAoeQ.Add(paoeq);
                        }
                    }
                }

                // Questions are written before links because the link pass reads the question list
                // back from the database.
                PortalAoeQModel.InsertOrUpdate(tclient.db_name, lAoeQ);
                tclient.aoeq.Clear();
                // Replacing the cached list with a fresh read lets the Find calls below see the
                // questions inserted just now.
                tclient.aoeq.AddRange(PortalAoeQModel.Read(tclient.db_name));
                foreach (var ptest in tclient.systests)
                {
                    List<WebPortalAoeTestQ> lAoeTQ = new List<WebPortalAoeTestQ>();
                    TestsDto tst = TestModel.FromTcode(ptest.ts_code, false);
                    // A test with no AOE entries is skipped entirely, including its write.
                    if (tst.Aoe.Count == 0) continue;
                    foreach (var aoe in tst.Aoe)
                    {
                        AoeQuestionDto xaoeq = AoeModel.FromId(aoe.aoeq_idx);
                        WebPortalAoeQ paoeq = tclient.aoeq.Find(aq => aq.aoeq_code == xaoeq.aoecode);
                        // Links are made only to questions present in the reloaded portal list.
                        if (paoeq == null) continue;
                        // Existing links are matched on question uid plus test id, so one question
                        // can be linked to many tests.
                        WebPortalAoeTestQ paoetq = tclient.aoetq.Find(at => at.aoetq_question_uid == paoeq.aoeq_uid && at.aoetq_test_id == ptest.ts_id);
                        if (paoetq == null)
                        {
                            paoetq = new WebPortalAoeTestQ
                            {
                                aoetq_question_uid = paoeq.aoeq_uid,
                                aoetq_required = aoe.required,
                                aoetq_test_id = ptest.ts_id,
                                aoeCode = xaoeq.aoecode,
                            };
                            lAoeTQ.Add(paoetq);
                        }
                        else
                        {
                            // Only the required flag is compared for an existing link.
                            if (paoetq.aoetq_required != aoe.required)
                            {
                                paoetq.aoetq_required = aoe.required;
                                paoetq.Status = eStatus.CHANGED;
                                lAoeTQ.Add(paoetq);
                            }
                        }

                    }
                    // Runs once for every test that has AOE entries, even when lAoeTQ is empty.
                    PortalAoeTestQModel.InsertOrUpdate(tclient.db_name, lAoeTQ);
                }
            }
            return true;
        }
    }
    #endregion
}
