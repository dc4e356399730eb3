/*
 * Small data holders and static helpers for a lab application. The image helpers turn PNG bytes
 * into images and back, and Crypto decrypts base64 text whose key comes from a passphrase. Each
 * static model class keeps a cached list in a public field. ReadPersistent fills that list from
 * its table, and other methods filter, clone or write the rows and then reload the cache.
 * PortalIcdModel works on a client database named by the caller instead of the default connection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    /// <summary>A page of rows: skip offset rows, take limit.</summary>
    public class ReadLimit
    {
        /// <summary>
        /// With the defaults, a page starts at the first row and holds at most 100 rows.
        /// </summary>
        public int offset { get; set; } = 0;
        public int limit { get; set; } = 100;
    }

    /// <summary>An attachment of a patient (table patientpdf).</summary>
    public class PatientPdfDto : SamplePdfTypeDto
    {
    }

    /// <summary>Test helpers of the result screens.</summary>
    public class TestHelper
    {
    }

    /// <summary>Images kept in the database as bytes (PNG).</summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Returns null for null or empty input, so callers can pass a missing database column
        /// straight through.
        /// </summary>
        public static Image byteArrayToImage(byte[] bytes_)
        {
            if (bytes_ == null || bytes_.Length == 0) return null;
            // The image is copied into a new Bitmap because an image loaded from a stream needs
            // that stream to stay open; the copy lets the memory stream be disposed here.
            using (var ms = new MemoryStream(bytes_))
                return new Bitmap(Image.FromStream(ms));
        }

        public static byte[] imageToByteArray(Image image_)
        {
            if (image_ == null) return null;
            using (var ms = new MemoryStream())
            {
                // Always saves as PNG, whatever format the image was loaded from.
                image_.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// AES (CBC, PKCS7) with the key derived from a passphrase; the cipher text is base64 of the
    /// IV length (Int32), the IV and the encrypted bytes.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// The salt is fixed, so the same passphrase always derives the same key; the encrypting
        /// side must use the same salt and derivation.
        /// </summary>
        private static readonly byte[] s_Salt = Encoding.ASCII.GetBytes("xLab.Common.Crypto");

        public static string DecryptStringAES(string cipherText_, string sharedSecret_)
        {
            using (var key = new Rfc2898DeriveBytes(sharedSecret_, s_Salt))
            using (var aes = new RijndaelManaged())
            using (var ms = new MemoryStream(Convert.FromBase64String(cipherText_)))
            {
                // KeySize is in bits, so the default 256-bit key takes 32 derived bytes.
                aes.Key = key.GetBytes(aes.KeySize / 8);
                byte[] lenBytes = new byte[4];
                ms.Read(lenBytes, 0, 4);
                // The first four bytes give the IV length in BitConverter byte order; for example,
                // a 16-byte IV is stored as the Int32 16, followed by those 16 bytes.
                byte[] iv = new byte[BitConverter.ToInt32(lenBytes, 0)];
                ms.Read(iv, 0, iv.Length);
                aes.IV = iv;
                // The decryptor reads the rest of the stream, which is everything after the IV,
                // and the reader turns the plain bytes into text.
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs))
                    return sr.ReadToEnd();
            }
        }
    }

    /// <summary>A Westgard rule (table wgrules).</summary>
    public class WestgardDto
    {
        public int? wg_id { get; set; }
        public string wg_code { get; set; } = string.Empty;
    }

    /// <summary>Cache of the Westgard rules.</summary>
    public static class WestgardModel
    {
        /// <summary>
        /// Empty until ReadPersistent first runs; each successful read replaces the whole list.
        /// </summary>
        public static List<WestgardDto> Persistent = new List<WestgardDto>();

        public static List<WestgardDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                    Persistent = dbSQL.DtQuery("Select * From wgrules").ConvertToList<WestgardDto>();
            }
            catch (Exception ex)
            {
                // When the read fails, the error is logged and the previous cached list is
                // returned unchanged.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WestgardModel-Persistent", ex.Message);
            }
            return Persistent;
        }
    }

    /// <summary>A default value of an entry field (table defaults).</summary>
    public class DefaultDto
    {
        public int? def_id { get; set; }
        public string def_ptype { get; set; } = string.Empty;
        public string def_name { get; set; } = string.Empty;
        public string def_field { get; set; } = string.Empty;
        public string def_group { get; set; } = string.Empty;
        public string def_type { get; set; } = string.Empty;
        public string def_value { get; set; } = string.Empty;
        public string def_dvalue { get; set; } = string.Empty;
        public string def_errortext { get; set; } = string.Empty;
        public string def_labeltext { get; set; } = string.Empty;
        public int? def_order { get; set; }
        public bool def_required { get; set; }
        public bool def_visable { get; set; }
        public int? def_facility { get; set; }
        /// <summary>
        /// A fresh instance starts as New, so InsertOrUpdate inserts it unless the status is
        /// changed first.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>A copy of other_ (this instance is not read) that starts as New.</summary>
        public DefaultDto Clone(DefaultDto other_)
        {
            // MemberwiseClone copies every field one by one; a null other_ throws here.
            var copy = (DefaultDto)other_.MemberwiseClone();
            copy.Status = eStatus.New;
            return copy;
        }
    }

    /// <summary>Cache of the field defaults.</summary>
    public static class DefaultsModel
    {
        public static List<DefaultDto> Persistent = new List<DefaultDto>();

        public static List<DefaultDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                    Persistent = dbSQL.DtQuery("Select * From defaults Order By def_group, def_order").ConvertToList<DefaultDto>();
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DefaultsModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>The defaults of one screen group ("PATIENT", "VISIT", "SAMPLE") of a facility, in
        /// field order (as the cache is sorted); from the cache, or read from the table when persistent_ is false.</summary>
        public static List<DefaultDto> FromGroup(string group_, int facility_, bool persistent_ = true)
        {
            // With persistent_ false, the table is read again, which also replaces the shared
            // cache.
            var all = persistent_ ? Persistent : ReadPersistent();
            // def_facility is nullable, so rows whose facility is null never match a facility
            // number.
            return all.FindAll(d => d.def_group == group_ && d.def_facility == facility_);
        }

        /// <summary>The stored defaults of a facility (-3: the template of new facilities), read
        /// from the table, as SystemDefault.</summary>
        public static List<DefaultDto> ReadFacilityDefault(int? facility_)
        {
            // ReadPersistent also refreshes the shared cache as a side effect of this read.
            var list = ReadPersistent().FindAll(d => d.def_facility == facility_);
            // The rows are cloned before their status is set, so the entries in the cache keep
            // their own status.
            var result = Clone(list);
            result.ForEach(d => d.Status = eStatus.SystemDefault);
            return result;
        }

        public static List<DefaultDto> ReadDefault() => ReadFacilityDefault(-3);

        /// <summary>
        /// Each call queries the table again rather than using the cache.
        /// </summary>
        public static bool HasDefaults(int? facility_) => ReadFacilityDefault(facility_).Count > 0;

        /// <summary>
        /// Each row is cloned through its own Clone, so every copy starts as New.
        /// </summary>
        public static List<DefaultDto> Clone(List<DefaultDto> other_) => other_.ConvertAll(d => d.Clone(d));

        public static void Delete(int? facility_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                // The cache is not reloaded here, so it still holds the removed rows until
                // ReadPersistent runs again.
                dbSQL.Delete("Delete From defaults Where def_facility = " + dbSQL.SetAndAdd("@Facility", facility_, dbSQL));
            }
        }

        /// <summary>Inserts the New defaults and updates the Updated ones; then reloads the cache.</summary>
        public static void InsertOrUpdate(List<DefaultDto> ldto_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Only New and Update rows are written; rows with any other status are skipped.
                foreach (var dto in ldto_.FindAll(d => d.Status == eStatus.New || d.Status == eStatus.Update))
                {
                    // Parameters are cleared for each row so that values bound for the previous
                    // row are not carried into this statement.
                    dbSQL.ClearParameters();
                    // A single Set clause serves both statements, and the prefix added below picks
                    // Insert or Update.
                    string sQuery = " defaults Set def_ptype = " + dbSQL.SetAndAdd("@Ptype", dto.def_ptype, dbSQL)
                        + ", def_name = " + dbSQL.SetAndAdd("@Name", dto.def_name, dbSQL)
                        + ", def_field = " + dbSQL.SetAndAdd("@Field", dto.def_field, dbSQL)
                        + ", def_group = " + dbSQL.SetAndAdd("@Group", dto.def_group, dbSQL)
                        + ", def_type = " + dbSQL.SetAndAdd("@Type", dto.def_type, dbSQL)
                        + ", def_value = " + dbSQL.SetAndAdd("@Value", dto.def_value, dbSQL)
                        + ", def_dvalue = " + dbSQL.SetAndAdd("@Dvalue", dto.def_dvalue, dbSQL)
                        + ", def_errortext = " + dbSQL.SetAndAdd("@Error", dto.def_errortext, dbSQL)
                        + ", def_labeltext = " + dbSQL.SetAndAdd("@Label", dto.def_labeltext, dbSQL)
                        + ", def_order = " + dbSQL.SetAndAdd("@Order", dto.def_order, dbSQL)
                        + ", def_required = " + dbSQL.SetAndAdd("@Required", dto.def_required, dbSQL)
                        + ", def_visable = " + dbSQL.SetAndAdd("@Visable", dto.def_visable, dbSQL)
                        + ", def_facility = " + dbSQL.SetAndAdd("@Facility", dto.def_facility, dbSQL);
                    // For an insert, the value that Insert returns becomes def_id, so the row can
                    // later be updated by id.
                    if (dto.Status == eStatus.New)
                        dto.def_id = dbSQL.Insert("Insert Into" + sQuery);
                    else
                        dbSQL.Update("Update" + sQuery + " Where def_id = " + dbSQL.SetAndAdd("@Id", dto.def_id, dbSQL));
                    // Marking the row SystemDefault keeps a second call with the same list from
                    // writing it again.
                    dto.Status = eStatus.SystemDefault;
                }
            }
            // Reloading makes the cache match the table, including ids assigned by inserts.
            ReadPersistent();
        }
    }
}

namespace xLab.Common.WebPortalAccess
{
    /// <summary>The ICD codes of a web portal client (its database's icd table).</summary>
    public static class PortalIcdModel
    {
        /// <summary>
        /// Each call opens a connection to the given client database, and the rows come back sorted
        /// by Code.
        /// </summary>
        public static List<WebPortalIcd> Read(string clientDb_)
        {
            using (var dbSQL = new MySqlClientProxy(clientDb_))
                return dbSQL.DtQuery("Select * From icd Order By Code").ConvertToList<WebPortalIcd>();
        }

        /// <summary>Adds the codes the client lacks and updates the descriptions of the others.</summary>
        public static bool InsertOrUpdate(string clientDb_, List<WebPortalIcd> icds_)
        {
            using (var dbSQL = new MySqlClientProxy(clientDb_))
            {
                foreach (var icd in icds_)
                {
                    dbSQL.ClearParameters();
                    // A code that hits an existing key only has its description replaced; the
                    // first failing statement ends the loop with false, and codes already written
                    // in this call stay written.
                    if (!dbSQL.NonQuery("Insert Into icd Set Code = " + dbSQL.SetAndAdd("@Code", icd.Code, dbSQL) +
                        ", Description = " + dbSQL.SetAndAdd("@Desc", icd.Description, dbSQL) + " On Duplicate Key Update Description = @Desc"))
                        return false;
                }
                // An empty list writes nothing and still returns true.
                return true;
            }
        }
    }
}
