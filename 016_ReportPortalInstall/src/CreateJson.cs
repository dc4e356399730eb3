using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.IO;

namespace ReportPortalInstall
{
    /// <summary>
    /// Base class with functions to create the json settings files
    /// </summary>
    public class CreateJson
    {
        /// <summary>
        /// Error message display, if an error occurs
        /// </summary>
        public static string JsonError;

        /// <summary>
        /// Creates the production.json file based on the embedded resource with the endpoint url
        /// </summary>
        public static bool CreateProductionJson(string OutputPath_, string EndpointUrl_)
        {
            try
            {
                // Cleared first so the message reflects only this call.
                JsonError = string.Empty;
                var jsonString = Properties.Resources.AppsettingsProduction;

                using (var stringReader = new StringReader(jsonString))
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    // Missing keys along the index chain throw, which is caught below and reported
                    // as false.
                    var json = new JsonSerializer().Deserialize<JToken>(jsonTextReader);
                    json["Kestrel"]["EndPoints"]["Https"]["Url"] = "https://+:" + EndpointUrl_;
                    // Any existing file at the output path is overwritten.
                    File.WriteAllText(OutputPath_, JsonConvert.SerializeObject(json, Formatting.Indented));
                }
            }
            catch (Exception exc)
            {
                JsonError = exc.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the app.settings based on the embedded resource.  Including the adjustment for
        /// the certificate and the password
        /// </summary>
        public static bool CreateAppSettingsJson(string OutputPath_, string Certificate_, string EncryptedPassword = "", bool fWritePassword = true)
        {
            try
            {
                JsonError = string.Empty;
                var jsonString = Properties.Resources.AppSettings;

                using (var stringReader = new StringReader(jsonString))
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    var json = new JsonSerializer().Deserialize<JToken>(jsonTextReader);
                    // For example "server.pfx" gives "../data/server.pfx".
                    json["Kestrel"]["EndPoints"]["Https"]["Certificate"]["Path"] = "../data/" + Certificate_;
                    // When false, the template's own Password value stays as it is.
                    if (fWritePassword)
                    {
                        // A null password is written as an empty string.
                        json["Kestrel"]["EndPoints"]["Https"]["Certificate"]["Password"] = EncryptedPassword ?? "";
                    }
                    File.WriteAllText(OutputPath_, JsonConvert.SerializeObject(json, Formatting.Indented));
                }
            }
            catch (Exception exc)
            {
                JsonError = exc.Message;
                return false;
            }
            return true;
        }
    }
}
