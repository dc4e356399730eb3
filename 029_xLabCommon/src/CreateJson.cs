/*
 * Builds JSON configuration files from embedded default templates and reads such a file back so
 * values can be queried from it. Each Create method parses its template resource into the shared
 * static appsettings token, overwrites a few fields with its arguments and writes the indented
 * result to the output path. A failure returns false and leaves the exception message in
 * JsonError. Read replaces appsettings with a parsed file. GetHttpsPort and LorvoLixToDictionary
 * query whichever token was loaded last, so Read or a Create method must run before them.
 */
using System;
using System.IO;

using System.Resources;
using Newtonsoft.Json;

using prineTia.Framework;


using Newtonsoft.Json.Linq;


namespace xLab.Common
{
    public class CreateJson
    {

        public CreateJson()
        {

        }
        /// <summary>
        /// Message of the last failing Create call. Each Create call clears it first, so it is
        /// empty after a true return; Read does not touch it.
        /// </summary>
        public static string JsonError;
        /// <summary>
        /// Shared by every static method here and replaced by each Create and Read call. A Create
        /// call that fails at the file write still leaves its edited token in place.
        /// </summary>
        public static JToken appsettings;
        public static bool CreateProductionJson(string OutputPath_, string HttpsPort_, string ApiServer_, string Certificate_, string EncryptedPassword = "", bool fWritePassword = false)
        {
            try
            {
                JsonError = string.Empty;
                using (StringReader sr = new StringReader(Properties.Resources.appsettingsdefault))
                using (JsonTextReader reader = new JsonTextReader(sr))
                {

                    JsonSerializer ser = new JsonSerializer();

                    appsettings = ser.Deserialize<JToken>(reader);
                    
                    appsettings["Kestrel"]["EndPoints"]["Https"]["Url"] = "https://+:" + HttpsPort_;
                    if (!String.IsNullOrWhiteSpace(Certificate_))
                    {
                        // The certificate path is relative, under ../data/, so "site.pfx" becomes
                        // "../data/site.pfx"; a blank name keeps the template's path.
                        appsettings["Kestrel"]["EndPoints"]["Https"]["Certificate"]["Path"] = @"../data/" + Certificate_;
                    }
                    // The password is written only when fWritePassword is true; a null password is
                    // then stored as an empty string, replacing any template value.
                    if (fWritePassword)
                        appsettings["Kestrel"]["EndPoints"]["Https"]["Certificate"]["Password"] = EncryptedPassword ?? "";
                    // One server name goes to all three ApiDb entries; a blank name keeps every
                    // template value.
                    if (!String.IsNullOrWhiteSpace(ApiServer_))
                    {
                        appsettings["ApiDb"]["portal"]["server"] = ApiServer_;
                        appsettings["ApiDb"]["xlab"]["server"] = ApiServer_;
                        appsettings["ApiDb"]["client_prefix"]["server"] = ApiServer_;

                    }


                    File.WriteAllText(OutputPath_, JsonConvert.SerializeObject(appsettings, Formatting.Indented));
                }
            }
            catch (Exception ex)
            {
                JsonError = ex.Message;
                return false;
            }
            return true;
        }
        public static bool CreateLorvoLixSettings(string OutputPath_, string port)
        {
            try
            {
                JsonError = string.Empty;
                using (StringReader sr = new StringReader(Properties.Resources.wpdssettingdefault))
                using (JsonTextReader reader = new JsonTextReader(sr))
                {

                    JsonSerializer ser = new JsonSerializer();

                    appsettings = ser.Deserialize<JToken>(reader);

                    // The port is assigned as the string it was passed in, so it is stored as a
                    // JSON string rather than a number.
                    appsettings["LORVOLIX"]["port_number"] = port;

                    File.WriteAllText(OutputPath_, JsonConvert.SerializeObject(appsettings, Formatting.Indented));
                }
            }
            catch (Exception ex)
            {
                JsonError = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Must run, or one of the Create methods must, before GetHttpsPort or LorvoLixToDictionary;
        /// both use appsettings without a null check.
        /// </summary>
        public static void Read(string path)
        {
            string json = File.ReadAllText(path);
            using (StringReader sr = new StringReader(json))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {

                JsonSerializer ser = new JsonSerializer();

                appsettings = ser.Deserialize<JToken>(reader);
            }

        }

        public static string GetHttpsPort()
        {
            string url = (string)appsettings["Kestrel"]["EndPoints"]["Https"]["Url"];
            string[] s = url.Split(':');
            return s[2]; //expects https://+:443
        }
        public static xParamDictionary LorvoLixToDictionary()
        {
            // Copies five LORVOLIX settings by fixed key; for a missing key the string cast yields
            // null, which is added rather than skipped.
            xParamDictionary xpd = new xParamDictionary();
            xpd.Add("port_number", (string)appsettings["LORVOLIX"]["port_number"]);
            xpd.Add("connection_limit", (string)appsettings["LORVOLIX"]["connection_limit"]);
            xpd.Add("report_period", (string)appsettings["LORVOLIX"]["report_period"]);
            xpd.Add("use_tls", (string)appsettings["LORVOLIX"]["use_tls"]);
            xpd.Add("log_level", (string)appsettings["LORVOLIX"]["log_level"]);

            return xpd;
        }
    }
}
