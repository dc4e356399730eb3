/*
 * Flattens an XML file into an xParamDictionary: every element without child elements becomes one
 * entry, keyed by its local name, with its text as the value. Repeated names get suffixes, so
 * three port leaves give port, port_0 and port_1. A missing file returns an empty dictionary.
 */
using System.Linq;
using System.Xml.Linq;
using prineTia.Framework;

namespace xLab.Common
{
    public class XmlToDictionary
    {
        public static xParamDictionary readParameters(string xmlFile)
        {
            xParamDictionary parameters = new xParamDictionary();
            if (!System.IO.File.Exists(xmlFile))
                return parameters;

            XElement xmlParameters = XElement.Load(xmlFile);

            if (xmlParameters != null)
            {
                XDocument doc = XDocument.Parse(xmlParameters.ToString());
                foreach (XElement el in from p in doc.Descendants() where !p.HasElements select p)
                {
                    int i = 0;
                    string key = el.Name.LocalName;
                    while (parameters.ContainsKey(key))
                    {
                        key = el.Name.LocalName + "_" + (i++).ToString();
                    }
                    parameters.Add(key, el.Value);
                }
            }
            return parameters;
        }
    }
}
