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
        public static Image byteArrayToImage(byte[] bytes_)
        {
            if (bytes_ == null || bytes_.Length == 0) return null;
            using (var ms = new MemoryStream(bytes_))
                return new Bitmap(Image.FromStream(ms));
        }

        public static byte[] imageToByteArray(Image image_)
        {
            if (image_ == null) return null;
            using (var ms = new MemoryStream())
            {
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
        private static readonly byte[] s_Salt = Encoding.ASCII.GetBytes("xLab.Common.Crypto");

        public static string DecryptStringAES(string cipherText_, string sharedSecret_)
        {
            using (var key = new Rfc2898DeriveBytes(sharedSecret_, s_Salt))
            using (var aes = new RijndaelManaged())
            using (var ms = new MemoryStream(Convert.FromBase64String(cipherText_)))
            {
                aes.Key = key.GetBytes(aes.KeySize / 8);
                byte[] lenBytes = new byte[4];
                ms.Read(lenBytes, 0, 4);
                byte[] iv = new byte[BitConverter.ToInt32(lenBytes, 0)];
                ms.Read(iv, 0, iv.Length);
                aes.IV = iv;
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
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WestgardModel-Persistent", ex.Message);
            }
            return Persistent;
        }
    }

    /// <summary>A default value of an entry field (table defaults).</summary>
    public class DefaultsDto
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
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>Cache of the field defaults.</summary>
    public static class DefaultsModel
    {
        public static List<DefaultsDto> Persistent = new List<DefaultsDto>();

        public static List<DefaultsDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                    Persistent = dbSQL.DtQuery("Select * From defaults Order By def_group, def_order").ConvertToList<DefaultsDto>();
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "DefaultsModel-Persistent", ex.Message);
            }
            return Persistent;
        }
    }
}

namespace xLab.Common.WebPortalAccess
{
    /// <summary>The ICD codes of a web portal client (its database's icd table).</summary>
    public static class PortalIcdModel
    {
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
                    if (!dbSQL.NonQuery("Insert Into icd Set Code = " + dbSQL.SetAndAdd("@Code", icd.Code, dbSQL) +
                        ", Description = " + dbSQL.SetAndAdd("@Desc", icd.Description, dbSQL) + " On Duplicate Key Update Description = @Desc"))
                        return false;
                }
                return true;
            }
        }
    }
}
