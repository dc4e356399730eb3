/*
 * Registers this machine's data server in a MySQL table, from an identifier stored in a shared
 * application data folder and settings from an XML file beside it. Main reads the identifier first
 * and stops if it is empty, then builds a key/value dictionary from the XML, then inserts one
 * xDataServer row from both. Each stage reports through the shared logger, and the outcome is the
 * process exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Logging;
using MySqlClient;
using prineTia.Framework;

namespace DSDBUpdate
{
    internal class Program
    {
        // Options passed with every query parameter.
        private const eStringAfiOptions ParameterOptions = (eStringAfiOptions)64;

        /// <summary>
        /// Created at the start of Main; readGUID and writeDataServer log through it, so neither
        /// can run before Main sets it.
        /// </summary>
        private static uLogging m_log;

        /// <summary>
        /// Exit codes: 1 for a wrong argument count, 2 for an empty identifier, 3 for a failed
        /// insert, 0 for success; an exception from the steps in the try block goes to errorExit
        /// with 5.
        /// </summary>
        private static void Main(string[] args)
        {
            m_log = new uLogging();
            try
            {
                // Anything other than exactly one argument ends the process before the log is
                // created.
                if (args.Length != 1)
                {
                    Environment.Exit(1);
                }
                m_log.createLog(false);
                string guid = string.Empty;
                guid = readGUID();
                if (guid == string.Empty)
                {
                    Environment.Exit(2);
                }
                // A missing or unreadable XML file does not stop the run; the empty dictionary
                // lets the insert fall back to its defaults.
                xParamDictionary parameters = readParameters();
                if (!writeDataServer(guid, parameters))
                {
                    Environment.Exit(3);
                }
                else
                {
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                m_log.errorExit("EXCEPTION: \n" + ex.Message, 5);
            }
        }

        /// <summary>
        /// Returns the first line of Application.id, or an empty string when the folder is missing
        /// or reading throws, which makes Main exit with 2.
        /// </summary>
        private static string readGUID()
        {
            string guid = string.Empty;
            m_log.log("Reading Application.id for DataServer");
            try
            {
                string commonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string folder = string.Format("{0}\\{1}\\{2}", commonData, "TORSALOR", "xDataServer");
                if (!Directory.Exists(folder))
                {
                    m_log.log("Directory does not exist: " + folder);
                    return string.Empty;
                }
                using (StreamReader reader = new StreamReader(string.Format("{0}\\Application.id", folder)))
                {
                    guid = reader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                m_log.log("Exception reading Application.id: " + ex.Message);
                return string.Empty;
            }
            m_log.log("DataServer GUID Read: " + guid);
            return guid;
        }

        /// <summary>
        /// Returns false when Insert reports -1 or when building or running the statement throws;
        /// the exception is logged here rather than passed on.
        /// </summary>
        private static bool writeDataServer(string guid, xParamDictionary params_)
        {
            bool result = true;
            try
            {
                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    proxy.AddWithValue("@Guid", guid, ParameterOptions);
                    // When the XML has no dsip or dsport entry, the row gets localhost and 10000.
                    proxy.AddWithValue("@URL", params_.ParamString("dsip", "localhost"), ParameterOptions);
                    proxy.AddWithValue("@Port", params_.ParamString("dsport", "10000"), ParameterOptions);
                    proxy.AddWithValue("@Create", DateTime.Now, ParameterOptions);
                    proxy.AddWithValue("@Name", "XLABDS", ParameterOptions);
                    string sql = "\r\nINSERT INTO xDataServer \r\nSET xds_guid=@Guid,\r\nxds_ip=@URL,\r\nxds_port=@Port,\r\nxds_dtcreated=@Create,\r\nxds_name=@Name,\r\nxds_tls = FALSE";
                    if (proxy.Insert(sql) == -1)
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_log.log("Failed to write DataServer Record.  Exception: " + ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Keys come from element local names, in this order: leaf children of ds, every child of
        /// db, then everything under params inside ds. One repeated name makes Add throw, and the
        /// catch then discards every entry already read.
        /// </summary>
        private static xParamDictionary readParameters()
        {
            xParamDictionary parameters = new xParamDictionary();
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xDataServer", "xDataServer.xml");
            try
            {
                XElement root = XElement.Load(path);
                if (root == null)
                {
                    return new xParamDictionary();
                }

                IEnumerable<XElement> dsNodes = root.Descendants("ds");
                IEnumerable<XElement> paramsNodes = dsNodes.Descendants("params");
                IEnumerable<XElement> elements = dsNodes.Elements();
                foreach (XElement element in elements)
                {
                    if (!element.HasElements)
                    {
                        string key = element.Name.LocalName;
                        string value = element.Value;
                        ((Dictionary<string, string>)parameters).Add(key, value);
                    }
                }

                // Unlike the ds loop, db children are added even if they have children, taking
                // their combined text as the value.
                IEnumerable<XElement> dbNodes = root.Descendants("db");
                elements = dbNodes.Elements();
                foreach (XElement element in elements)
                {
                    string key = element.Name.LocalName;
                    string value = element.Value;
                    ((Dictionary<string, string>)parameters).Add(key, value);
                }

                // The params query above is built lazily over dsNodes, so it is only walked here.
                IEnumerable<XElement> paramElements = paramsNodes.Descendants();
                foreach (XElement element in paramElements)
                {
                    string key = element.Name.LocalName;
                    string value = element.Value;
                    ((Dictionary<string, string>)parameters).Add(key, value);
                }
            }
            catch (Exception)
            {
                // A missing file, malformed XML or duplicate key all end up here.
                return new xParamDictionary();
            }
            return parameters;
        }
    }
}
