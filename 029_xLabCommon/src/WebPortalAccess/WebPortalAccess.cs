/*
 * Reads and writes the client password records in the portal database's lorvolix_credentials table
 * and declares plain data classes for other portal records. FromClientIdx first looks in the
 * static Persistent list and otherwise calls FirstRead, which queries that client's row and
 * appends it to the list. ReadPersistent replaces the whole list, and it returns early when
 * PortalCustomerModel reports no portal. InsertOrUpdate acts on a record according to its Status.
 * ReadPw gets a password by the client_id text rather than by index. The DTOs are property bags,
 * and most start with Status set to New.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using MySqlClient;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.WebPortalAccess
{
    public class PortalCredentialsModel
    {
        /// <summary>
        /// Shared by every caller in the process. FirstRead only appends to it and ReadPersistent
        /// swaps in a new list, so nothing here removes a single entry.
        /// </summary>
        private static List<PortalCredentialsDto> Persistent = new List
                                                                        <
                                                                            PortalCredentialsDto
                                                                        >();

        private static void ReadPersistent()
        {
            List<PortalCredentialsDto> _tmpLst = new List<PortalCredentialsDto>();
            using (MySqlClientProxy _proxy = new MySqlClientProxy())
            {
                // Returns before any query runs, which leaves the current cache untouched.
                if (!PortalCustomerModel.PortalExists()) { return; }

                string _qry = @"
SELECT
    *
FROM `portal`.`lorvolix_credentials`";

                DataTable _dt = _proxy.DtQuery(_qry);
                foreach (DataRow _row in _dt.Rows)
                {
                    _tmpLst.Add(new PortalCredentialsDto()
                                {
                                    cred_id = _row.ToInt("cred_id"),
                                    client_idx = _row.ToInt("client_idx").Value,
                                    password = _row.ToDbString("password")
                                });
                }
                // The list is filled in a local first and assigned only at the end, so a failing
                // query leaves the old cache in place.
                Persistent = _tmpLst.ToList();
            }
        }

        /// <summary>
        /// The three outcomes differ: an empty DTO when the client has no row, null after an
        /// exception (which is logged), or the first matching row, which is also appended to the
        /// cache.
        /// </summary>
        private static PortalCredentialsDto FirstRead(int? clientIdx_)
        {
            PortalCredentialsDto _toRet = new PortalCredentialsDto();
            try
            {
                using (MySqlClientProxy _proxy = new MySqlClientProxy())
                {
                    string _qry = @"
SELECT
    *
FROM 
    `portal`.`lorvolix_credentials`
WHERE
    `client_idx` = @IDX";

                    _proxy.ClearParameters();
                    _proxy.SetAndAdd("@IDX", clientIdx_);

                    DataTable _dt = _proxy.DtQuery(_qry);
                    // The empty result is not cached, so each later lookup for this client queries
                    // the database again.
                    if (_dt.Rows.Count == 0) { return _toRet; }

                    List
                    <
                        PortalCredentialsDto
                    > _lst = _dt.ConvertToList<PortalCredentialsDto>();
                    // Only the first row is kept, even if several rows share this client_idx.
                    Persistent.Add(_lst[0]);
                    return _lst[0];
                }
            }
            catch (Exception _ex_)
            {
                QSCommonEnv.ws_log?.Error($"Exception: {_ex_.StackTrace}");
                return null;
            }
        }

        public static PortalCredentialsDto FromClientIdx(int? ClientIdx_)
        {
            // The count check only skips a search of an empty list. Either way a miss goes to the
            // database. For example, with client 5 cached, asking for 7 queries the database and
            // appends 7.
            if (Persistent.Count > 0)
            {
                PortalCredentialsDto _fm = Persistent.Find(p => p.client_idx == ClientIdx_);
                return _fm ?? FirstRead(ClientIdx_);
            }
            return FirstRead(ClientIdx_);
        }

        /// <summary>
        /// Returns true for Modified and any unlisted status without touching the database. An
        /// exception returns false. The Persistent cache is not changed here.
        /// </summary>
        public static bool InsertOrUpdate(PortalCredentialsDto Dto_)
        {
            try
            {
                // This proxy is given "portal", and the SQL below names lorvolix_credentials
                // without the schema prefix used by the other queries.
                using (MySqlClientProxy _proxy = new MySqlClientProxy("portal"))
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.New:
                        {
                            string _sqlAddNew = @"
    INSERT INTO
        lorvolix_credentials
    SET
        client_idx = @ClientId,
        password = @Password";
                            _proxy.ClearParameters();
                            _proxy.SetAndAdd("@ClientId", Dto_.client_idx);
                            _proxy.SetAndAdd("@Password", Dto_.password);
                            Dto_.cred_id = _proxy.Insert(_sqlAddNew);
                            // An id below 1 counts as failure, and Status stays New, so a later
                            // call tries the insert again.
                            if (Dto_.cred_id < 1) { return false; }
                            Dto_.Status = eStatus.Unchanged;
                        }
                            break;
                        case eStatus.Modified:
                            break;
                        case eStatus.MarkedForDelete:
                        {
                            string _sqlDelete = @"
DELETE FROM
    lorvolix_credentials
WHERE
    cred_id = @IDX";
                            _proxy.ClearParameters();
                            _proxy.SetAndAdd("@IDX", Dto_.cred_id);
                            // The result of the delete is returned as is, and the DTO's Status is
                            // left unchanged.
                            return _proxy.Delete(_sqlDelete);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// LEFT JOIN keeps a client that has no credential row, so that client's password column
        /// comes back NULL rather than the client being missing. An exception is logged and
        /// String.Empty is returned.
        /// </summary>
        public static string ReadPw(string ClientId)
        {
            try
            {
                using (MySqlClientProxy _proxy = new MySqlClientProxy())
                {
                    string _qry = @"
SELECT 
    `crd`.`password`
FROM
    `portal`.`clients` AS CLI
LEFT JOIN `portal`.`lorvolix_credentials` AS crd ON crd.client_idx = cli.idx
WHERE 
     cli.client_id = @Client";

                    _proxy.ClearParameters();
                    _proxy.SetAndAdd("@Client", ClientId);

                    return _proxy.GetScalarString(_qry);
                }
            }
            catch (Exception _ex_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReadPw", _ex_.Message);
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// The raw byte columns sit beside the decoded LogoMs, TagLines and AdLines forms, which
    /// nothing in this class keeps in step.
    /// </summary>
    public class PortalCustomerDto
    {
        public int? idx { get; set; }

        public string logo_content_type { get; set; }

        public byte[] logo { get; set; }

        public byte[] tag_lines { get; set; }

        public byte[] ad_lines { get; set; }

        public MemoryStream LogoMs { get; set; }

        public string TagLines { get; set; }

        public string AdLines { get; set; }

        public eStatus Status { get; set; } = eStatus.New;
    }

    public class PortalAssetDto
    {
        public int? asset_id { get; set; }

        public string asset_name { get; set; }

        public string content_type { get; set; }

        public Byte[] asset_blob { get; set; }

        /// <summary>
        /// Has no initializer, unlike the other DTOs, so a new asset holds eStatus's default value
        /// rather than New.
        /// </summary>
        public eStatus Status { get; set; }

        public MemoryStream LogoMs { get; set; }

        public int? customerTblRef { get; set; }

        public string AssetText { get; set; }
    }

    public class WebPortalClientDto
    {
        public int? idx { get; set; }

        public string client_id { get; set; }

        public string client_uid { get; set; }

        public string db_name { get; set; }
    }

    public class WebPortalIcd
    {
        public int Idx { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Looks up a public property by its exact, case-sensitive name through reflection. For
        /// example, this["Code"] = "A01" sets Code. An unknown name makes GetProperty return null,
        /// so the following call throws. A value of the wrong type for the property throws from
        /// SetValue.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }

        public eStatus Status { get; set; } = eStatus.New;
    }

    public class WebPortalInsurance
    {
        public int? idx { get; set; }

        public string Name { get; set; }

        public string addr1 { get; set; }

        public string addr2 { get; set; }

        public string city { get; set; }

        public string state { get; set; }

        public string zip { get; set; }

        public string phone { get; set; }

        public string fax { get; set; }

        public string contact { get; set; }

        public string carriercode { get; set; }

        public eStatus Status { get; set; } = eStatus.New;
    }

    public class WebPortalMedication
    {
        public int Idx { get; set; }

        public string Name { get; set; }

        public eStatus Status { get; set; } = eStatus.New;
    }

    public class WebPortalOrder
    {
        public int order_id { get; set; }

        public int sample_sid { get; set; }

        public int test { get; set; }

        public int? requestor_identifier { get; set; }

        public DateTime collected_timestamp { get; set; }

        public int? collector_identifier { get; set; }

        public DateTime received_timestamp { get; set; }

        public DateTime requested_timestamp { get; set; } = DateTime.MinValue;

        public DateTime reported_timestamp { get; set; }

        public string specimen_source { get; set; }

        public int? ordering_provider { get; set; }

        /// <summary>
        /// This text status, which defaults to "O", is separate from the eStatus Status property
        /// below, which differs only in case.
        /// </summary>
        public string status { get; set; } = "O";

        public bool fasting { get; set; }

        public string priority { get; set; } = "RR";

        /// <summary>
        /// Has no initializer, so a new order starts with eStatus's default value.
        /// </summary>
        public eStatus Status { get; set; }

        public string ts_code { get; set; }
    }
}
