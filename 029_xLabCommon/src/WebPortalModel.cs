/*
 * Static data-access classes for the web portal, each opening a MySqlClientProxy inside every call
 * and running SQL with named parameters. PortalCustomerModel loads the first customer row into a
 * static field that its getters serve, after checking that the portal clients table exists. The
 * per-client models hand a client id to the proxy and share one pattern: Read loads a whole table
 * and marks each row Readed, and InsertOrUpdate writes only rows marked Added or Updated, resets
 * those to UnChanged, and stops at the first failure. Every method catches exceptions and reports
 * them as false, null or an empty value.
 */
namespace xLab.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using MySqlClient;
    using prineTia.Framework;
    using xLab.Enums;
    using xLab.Common.WebPortalAccess;

    public class PortalCustomerModel
    {
        /// <summary>
        /// Shared by the getters below. Until ReadPersistent replaces it, it is an empty DTO, so
        /// LogoMs, TagLines and AdLines read as null.
        /// </summary>
        public static PortalCustomerDto PortalCustomer = new PortalCustomerDto();

        /// <summary>The logo, tag line and ad line of the customer row ReadPersistent loaded.</summary>
        public static MemoryStream GetLogoBig() => PortalCustomer.LogoMs;
        public static string GetTagLine() => PortalCustomer.TagLines;
        public static string GetAdLine() => PortalCustomer.AdLines;
        /// <summary>
        /// Counts information_schema entries for schema portal and table clients, so the result is
        /// true only when that table exists. A failed connection or query gives false, not an
        /// exception.
        /// </summary>
        public static bool PortalExists()
        {
            try
            {
                using (var context = new MySqlClientProxy())
                {
                    String sql = @"
SELECT
    Count(*)
FROM
    information_schema.tables
WHERE
    table_schema = 'portal'
AND
    table_name = 'clients'";

                    return context.GetScalarInt(sql) > 0;

                }
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Returns every clients row except those whose db_Name is _Def, mapped onto
        /// WebPortalClientDto by column name.
        /// </summary>
        public static List<WebPortalClientDto> ReadWebPortalClients()
        {
            var lst = new List<WebPortalClientDto>();
            try
            {
                using (var context = new MySqlClientProxy())
                {
                    String sql = @"
SELECT
    *
FROM
    `portal`.`clients`
WHERE
    `db_Name` != @DbName
    ";

                    context.SetAndAdd("@DbName", "_Def");

                    return context.DtQuery(sql).ConvertToList<WebPortalClientDto>();

                }
            }
            catch
            {

                // Any failure yields an empty list, so callers cannot tell an error apart from
                // having no clients.
                return lst;
            }
        }

        /// <summary>
        /// Binds both the database name db_ and the table name db_schema as parameters, and returns
        /// the scalar version value. Any exception gives String.Empty.
        /// </summary>
        public static String ReadClientVersion(String db_)
        {
            try
            {
                using (var context = new MySqlClientProxy())
                {
                    String sql = @"
SELECT
    `version`
FROM
    @Db.@Table";

                    context.SetAndAdd("@Db", db_);
                    context.SetAndAdd("@Table", "db_schema");

                    return context.GetScalarString(sql);

                }
            }
            catch
            {

                return String.Empty;
            }
        }
        
        public static List<PortalCustomerDto> ReadPersistent()
        {
            var lst = new List<PortalCustomerDto>();
            try
            {
                using (var context = new MySqlClientProxy())
                {
                    // Returns the empty list when the portal clients table is missing.
                    // PortalCustomer then keeps its previous value.
                    if (!PortalExists())
                    {
                        return lst;
                    }

                    String sql = @"
SELECT
    *
FROM
    `portal`.`customer`";

                    // Only the first row is used and any others are ignored. An empty result makes
                    // this indexer throw, and the catch below returns the empty list.
                    var rr = context.DtQuery(sql).Rows[0];

                    // The static field is replaced here, before the casts below. If one of those
                    // casts throws, callers of the getters already see this new row, with its
                    // decoded fields partly or not at all filled.
                    PortalCustomer = new PortalCustomerDto
                    {
                        idx = rr.ToInt("idx"),
                        logo_content_type = rr.ToDbString("logo_content_type"),
                        logo = rr.ToByte("logo"),
                        tag_lines = rr.ToByte("tag_lines"),
                        ad_lines = rr.ToByte("ad_lines"),
                    };

                    // A NULL logo is skipped, so LogoMs stays null instead of casting DBNull.
                    if (rr["logo"] != DBNull.Value)
                    {
                        PortalCustomer.LogoMs = new MemoryStream((Byte[])rr["logo"]);
                    }

                    // There is no DBNull check here, so a NULL tag_lines or ad_lines throws and
                    // lands in the catch. Encoding.ASCII turns any byte above 127 into '?'.
                    PortalCustomer.TagLines = Encoding.ASCII.GetString((Byte[])rr["tag_lines"]);
                    PortalCustomer.AdLines = Encoding.ASCII.GetString((Byte[])rr["ad_lines"]);

                    // The list holds the same instance as PortalCustomer, so an edit through
                    // either one is seen by the other.
                    lst.Add(PortalCustomer);
                    return lst;
                }
            }
            catch (Exception)
            {

                return lst;
            }
        }

        /// <summary>
        /// Writes only the byte columns and the content type. LogoMs, TagLines and AdLines are
        /// never persisted, so a caller that edits text must also set tag_lines and ad_lines.
        /// Statuses other than Added and Updated run no SQL and return true.
        /// </summary>
        public static Boolean InsertOrUpdate(
            PortalCustomerDto Dto_)
        {
            try
            {
                using (var context = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.Added:
                            {
                                String sql = @"
INSERT INTO `portal`.`customer`
SET
    logo_content_type = @ContentType,
    logo = @Logo,
    tag_lines = @TagLines,
    ad_lines = @AdLines";

                                context.ClearParameters();
                                context.SetAndAdd("@ContentType", Dto_.logo_content_type);
                                context.SetAndAdd("@Logo", Dto_.logo);
                                context.SetAndAdd("@TagLines", Dto_.tag_lines);
                                context.SetAndAdd("@AdLines", Dto_.ad_lines);

                                // Dto_.idx receives the value Insert returns. Anything below 1
                                // counts as a failed insert.
                                Dto_.idx = context.Insert(sql);

                                if (Dto_.idx < 1)
                                {
                                    return false;
                                }

                                // Marking the row UnChanged means a second call with the same DTO
                                // will not insert it again.
                                Dto_.Status = eStatus.UnChanged;
                            }
                            break;
                        case eStatus.Updated:
                            {
                                String sql = @"
UPDATE `portal`.`customer`
SET
    logo_content_type = @ContentType,
    logo = @Logo,
    tag_lines = @TagLines,
    ad_lines = @AdLines
WHERE
    idx = @IDX";

                                context.ClearParameters();
                                context.SetAndAdd("@ContentType", Dto_.logo_content_type);
                                context.SetAndAdd("@Logo", Dto_.logo);
                                context.SetAndAdd("@TagLines", Dto_.tag_lines);
                                context.SetAndAdd("@AdLines", Dto_.ad_lines);
                                // The row is matched by the idx loaded or assigned earlier. Status
                                // is left unchanged on this path.
                                context.SetAndAdd("@IDX", Dto_.idx);

                                if (!context.Update(sql))
                                {
                                    return false;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {

                // Any exception, including one from opening the proxy, is reported as false.
                return false;
            }
            return true;
        }

        }


    /// <summary>
    /// Reads and writes the insurance table in the client's own database, selected by passing the
    /// client id to MySqlClientProxy.
    /// </summary>
    public class PortalInsuranceModel
    {
        public static List<WebPortalInsurance> Read(String client)
        {
            var lst = new List<WebPortalInsurance>();
            try
            {
                using (var context = new MySqlClientProxy(client))
                {
                    String sql = @"
SELECT
    *
FROM
    insurance";

                    lst = context.DtQuery(sql).ConvertToList<WebPortalInsurance>();
                    // Readed rows fall into the default case of InsertOrUpdate. The caller must
                    // set Added or Updated on a row before it is written back.
                    foreach (var item in lst) item.Status = eStatus.Readed;
                    return lst;

                }
            }
            catch (Exception)
            {

                // Returns null on failure, unlike the empty list of an empty table, so callers
                // must check for null before iterating.
                return null;
            }
        }

        /// <summary>
        /// Runs the items in list order on one proxy. When an item fails, the method returns false
        /// at once: earlier items are already written and marked UnChanged, later ones keep their
        /// status, and no rollback is issued here. For example, with items [Added, Updated, Added]
        /// where the update fails, the first insert stays, the second item stays Updated and the
        /// third is not tried.
        /// </summary>
        public static Boolean InsertOrUpdate(
            String ClientId_,
            List<WebPortalInsurance> dtos_)
        {
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    foreach (var item in dtos_)
                    {

                        switch (item.Status)
                        {
                            case eStatus.Added:
                                {
                                    String sql = @"
INSERT INTO
    insurance
SET
    `Name` = @Name,
    `addr1` = @Addr1,
    `addr2` = @Addr2,
    `city` = @City,
    `state` = @State,
    `zip` = @Zip,
    `phone` = @Phone,
    `fax` = @Fax,
    `contact` = @Contact,
    `carriercode` = @CarrierCode
";
                                    // Parameters are cleared first because the one context is
                                    // reused for every item in the loop.
                                    context.ClearParameters();
                                    context.SetAndAdd("@Name", item.Name);
                                    context.SetAndAdd("@Addr1", item.addr1);
                                    context.SetAndAdd("@Addr2", item.addr2);
                                    context.SetAndAdd("@City", item.city);
                                    context.SetAndAdd("@State", item.state);
                                    context.SetAndAdd("@Zip", item.zip);
                                    context.SetAndAdd("@Phone", item.phone);
                                    context.SetAndAdd("@Fax", item.fax);
                                    context.SetAndAdd("@Contact", item.contact);
                                    context.SetAndAdd("@CarrierCode", item.carriercode);

                                    // The new key is stored on the item, so a later Updated pass
                                    // can target this row by idx.
                                    item.idx = context.Insert(sql);

                                    if (item.idx < 1)
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;
                            case eStatus.Updated:
                                {
                                    String sql = @"
UPDATE 
    insurance
SET
    `Name` = @Name,
    `addr1` = @Addr1,
    `addr2` = @Addr2,
    `city` = @City,
    `state` = @State,
    `zip` = @Zip,
    `phone` = @Phone,
    `fax` = @Fax,
    `contact` = @Contact,
    `carriercode` = @CarrierCode
WHERE
    `idx` = @IDX
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Name", item.Name);
                                    context.SetAndAdd("@Addr1", item.addr1);
                                    context.SetAndAdd("@Addr2", item.addr2);
                                    context.SetAndAdd("@City", item.city);
                                    context.SetAndAdd("@State", item.state);
                                    context.SetAndAdd("@Zip", item.zip);
                                    context.SetAndAdd("@Phone", item.phone);
                                    context.SetAndAdd("@Fax", item.fax);
                                    context.SetAndAdd("@Contact", item.contact);
                                    context.SetAndAdd("@CarrierCode", item.carriercode);
                                    // The WHERE clause matches on idx, which the row must carry
                                    // from Read or from an earlier insert.
                                    context.SetAndAdd("@IDX", item.idx);

                                    if (!context.Update(sql))
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;

                            // Readed, UnChanged and any other status are skipped, which is what
                            // makes repeated saves of the same list idempotent.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }
    }


    public class PortalMedicationModel
    {
        /// <summary>
        /// Same pass over the medications table, where Name is the only column written and Idx is
        /// the key.
        /// </summary>
        public static Boolean InsertOrUpdate(
            String ClientId_,
            List<WebPortalMedication> dtos_)
        {
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    foreach (var item in dtos_)
                    {

                        switch (item.Status)
                        {
                            case eStatus.Added:
                                {
                                    String sql = @"
INSERT INTO
    medications
SET
    `Name` = @Name
";
                                    context.ClearParameters();
                                    context.SetAndAdd("@Name", item.Name);

                                    // The returned key goes into Idx, the property this DTO uses
                                    // for its key.
                                    item.Idx = context.Insert(sql);

                                    if (item.Idx < 1)
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;
                            case eStatus.Updated:
                                {
                                    String sql = @"
UPDATE
    medications
SET
    `Name` = @Name
WHERE 
    idx = @IDX
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Name", item.Name);
                                    // Only Name changes. The row to update is chosen by Idx.
                                    context.SetAndAdd("@IDX", item.Idx);

                                    if (!context.Update(sql))
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads every medications row of the client database and marks it Readed. It returns null
        /// on any failure.
        /// </summary>
        public static List<WebPortalMedication> Read(String ClientId_)
        {
            var lst = new List<WebPortalMedication>();
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    String sql = @"
SELECT
    *
FROM
    medications";

                    lst = context.DtQuery(sql).ConvertToList<WebPortalMedication>();
                    foreach (var item in lst) item.Status = eStatus.Readed;
                    return lst;

                }
            }
            catch (Exception)
            {

                return null;
            }
        }
    }


    public class PortalParamsModel
    {
        /// <summary>
        /// Same pass over the param table. Rows are identified by module_name plus Name and not by
        /// a generated key.
        /// </summary>
        public static Boolean InsertOrUpdate(
            String ClientId_,
            List<WebPortalParam> dtos_)
        {
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    foreach (var item in dtos_)
                    {

                        switch (item.Status)
                        {
                            case eStatus.Added:
                                {
                                    String sql = @"
INSERT INTO
    param
SET
    `module_name` = @Module,
    `Name` = @Name,
    `Value` = @Value,
    `description` = @Desc";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Module", item.module_name);
                                    context.SetAndAdd("@Name", item.Name);
                                    context.SetAndAdd("@Value", item.Value);
                                    context.SetAndAdd("@Desc", item.description);

                                    // The inserted key is only checked and never stored, because
                                    // updates locate a param by module and name.
                                    if(context.Insert(sql) < 1)
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;
                            case eStatus.Updated:
                                {
                                    // module_name and Name appear only in the WHERE clause, so
                                    // this path can change Value and description but cannot rename
                                    // a param.
                                    String sql = @"
UPDATE
    param
SET
    `Value` = @Value,
    `description` = @Desc
WHERE 
    `module_name` = @Module
AND
    `Name` = @Name";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Module", item.module_name);
                                    context.SetAndAdd("@Name", item.Name);
                                    context.SetAndAdd("@Value", item.Value);
                                    context.SetAndAdd("@Desc", item.description);

                                    if (!context.Update(sql))
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads all param rows of the client database, marked Readed, or returns null on any
        /// failure.
        /// </summary>
        public static List<WebPortalParam> Read(String ClientId_)
        {
            var lst = new List<WebPortalParam>();
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    String sql = @"
SELECT
    *
FROM
    param";

                    lst = context.DtQuery(sql).ConvertToList<WebPortalParam>();
                    foreach (var item in lst) item.Status = eStatus.Readed;
                    return lst;

                }
            }
            catch (Exception)
            {

                return null;
            }
        }
    }


    /// <summary>
    /// Same pass over the physicians table, keyed by Physician_id. An insert also triggers creation
    /// of a matching portal user.
    /// </summary>
    public class PortalPhysicianModel
    {
        public static Boolean InsertOrUpdate(
            String ClientId_,
            List<WebPortalPhysician> dtos_)
        {
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    foreach (var item in dtos_)
                    {

                        switch (item.Status)
                        {
                            case eStatus.Added:
                                {
                                    String sql = @"
INSERT INTO
    physicians
SET
    Physician_code = @Code,
    Physician_upin = @NPI,
    Enabled = @Enabled,
    Physician_lname = @Lname,
    Physician_fname = @Fname,
    Physician_mname = @Mname
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Code", item.Physician_code);
                                    // Physician_upin is bound to the @NPI parameter name. Only the
                                    // SQL text has to match that name.
                                    context.SetAndAdd("@NPI", item.Physician_upin);
                                    context.SetAndAdd("@Enabled", item.Enabled);
                                    context.SetAndAdd("@Lname", item.Physician_lname);
                                    context.SetAndAdd("@Fname", item.Physician_fname);
                                    context.SetAndAdd("@Mname", item.Physician_mname);
                                    
                                    // Physician_id receives the new key and is later used by the
                                    // Updated branch.
                                    item.Physician_id = context.Insert(sql);

                                    if (item.Physician_id < 1)
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;

                                    // Runs only after a successful insert and after the status is
                                    // reset. Its return value is ignored, so the physician counts
                                    // as saved even if the user step fails. An exception it throws
                                    // would still reach the outer catch and return false.
                                    WebPortalAccess.PortalUserModel.InsertOrUpdate(ClientId_,
                                        WebPortalAccess.PortalUserModel.CreateOrUdatePhysicianUser(item.Physician_code, ClientId_));
                                }
                                break;
                            // Updating a physician does not touch the portal user, even when
                            // Physician_code changes.
                            case eStatus.Updated:
                                {
                                    String sql = @"
UPDATE
    physicians
SET
    Physician_code = @Code,
    Physician_upin = @NPI,
    Enabled = @Enabled,
    Physician_lname = @Lname,
    Physician_fname = @Fname,
    Physician_mname = @Mname

WHERE 
    Physician_id = @IDX
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Code", item.Physician_code);
                                    context.SetAndAdd("@NPI", item.Physician_upin);
                                    context.SetAndAdd("@Enabled", item.Enabled);
                                    context.SetAndAdd("@Lname", item.Physician_lname);
                                    context.SetAndAdd("@Fname", item.Physician_fname);
                                    context.SetAndAdd("@Mname", item.Physician_mname);
                                    context.SetAndAdd("@IDX", item.Physician_id);

                                    if (!context.Update(sql))
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads all physicians of the client database, marked Readed, or returns null on any
        /// failure.
        /// </summary>
        public static List<WebPortalPhysician> Read(String ClientId_)
        {
            var lst = new List<WebPortalPhysician>();
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    String sql = @"
SELECT
    *
FROM
    physicians";

                    lst = context.DtQuery(sql).ConvertToList<WebPortalPhysician>();
                    foreach (var item in lst) item.Status = eStatus.Readed;
                    return lst;

                }
            }
            catch (Exception)
            {

                return null;
            }
        }
    }


    /// <summary>
    /// Same pass over the relationships table, keyed by idx.
    /// </summary>
    public class PortalRelationShipModel
    {
        public static Boolean InsertOrUpdate(
            String ClientId_,
            List<WebPortalRelationship> dtos_)
        {
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    foreach (var item in dtos_)
                    {

                        switch (item.Status)
                        {
                            case eStatus.Added:
                                {
                                    // desc is backquoted because DESC is a reserved word in MySQL.
                                    // Without the quotes the statement would not parse.
                                    String sql = @"
INSERT INTO
    relationships
SET
    `code` = @Code,
    `desc` = @Desc
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Code", item.Code);
                                    context.SetAndAdd("@Desc", item.Desc);

                                    // The returned key is kept in idx so that a later update of
                                    // this item can find its row.
                                    item.idx = context.Insert(sql);

                                    if (item.idx < 1)
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;
                            case eStatus.Updated:
                                {
                                    String sql = @"
UPDATE
    relationships
SET
    `code` = @Code,
    `desc` = @Desc
WHERE 
    idx = @IDX
";

                                    context.ClearParameters();
                                    context.SetAndAdd("@Code", item.Code);
                                    context.SetAndAdd("@Desc", item.Desc);
                                    context.SetAndAdd("@IDX", item.idx);

                                    if (!context.Update(sql))
                                    {
                                        return false;
                                    }

                                    item.Status = eStatus.UnChanged;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads all relationships of the client database, marked Readed, or returns null on any
        /// failure.
        /// </summary>
        public static List<WebPortalRelationship> Read(String ClientId_)
        {
            var lst = new List<WebPortalRelationship>();
            try
            {
                using (var context = new MySqlClientProxy(ClientId_))
                {
                    String sql = @"
SELECT
    *
FROM
    relationships";

                    lst = context.DtQuery(sql).ConvertToList<WebPortalRelationship>();
                    foreach (var item in lst) item.Status = eStatus.Readed;
                    return lst;

                }
            }
            catch (Exception)
            {

                return null;
            }
        }
    }

}
