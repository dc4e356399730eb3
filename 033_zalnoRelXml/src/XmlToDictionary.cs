/*
 * Reads an XML file and flattens every leaf element (one with no child elements) into an
 * xParamDictionary, mapping its local name to its text, with numbered suffixes on repeated names.
 */
using System.Linq;

namespace xLab.Xml
{
    using System.Linq;
    using System.Xml.Linq;
    using prineTia.Framework;
    using System.IO;
    using System.Xml.XPath;
    using System.Xml;

    public class XmlToDictionary
    {
        /// <summary>
        /// 第二種選項，直接讀取出所有值為字典物件
        /// </summary>
        public static xParamDictionary readParameters(string xmlFile)
        {
            xParamDictionary Parameters = new xParamDictionary();
            

            // A missing file is not an error: the caller gets an empty dictionary.
            if (File.Exists(xmlFile) == false)
                return Parameters;

            XElement Root = XElement.Load(xmlFile);
            

            if (Root != null)
            {
                XDocument xdoc = XDocument.Parse(Root.ToString());

                //從最底層節點開始抓取
                var results = xdoc.Descendants().Where(x => !x.HasElements);
                // Descendants on the document includes the root, so a root with no child elements
                // is itself a leaf and becomes the only entry.
                foreach (var item in results)
                {
                    int suffix = 0;
                    string name = item.Name.LocalName;

                    //如果已經存在了，就修改Key
                    while (Parameters.ContainsKey(name))
                    {
                        // Three leaves named Port give keys Port, Port_0 and Port_1.
                        name = item.Name.LocalName + "_" + suffix++.ToString();
                    }

                    Parameters.Add(name, item.Value);
                }
            }

            return Parameters;
        }

    }
}
