namespace xLab.Xml
{
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Xml.Serialization;
    using System.IO;

    public class XmlRWM
    {
        /// <summary>
        /// 讀取xml檔，回傳xml Document
        /// </summary>
        /// <param name="file_">要讀取的xml檔案</param>
        /// <returns>xml Document</returns>
        public static XDocument ReadXml(string file_)
        {
            return XDocument.Load(file_);
        }
        /// <summary>
        /// 取得xml document 中的特定節點的節點值
        /// </summary>
        /// <param name="xmlDoc_">xml Documen物件</param>
        /// <param name="nodePath_">節點路徑</param>
        /// <returns>節點的值</returns>
        public static string GetXmlValue(XDocument xmlDoc_, string nodePath_)
        {
            // Reads only the first match; with no match the call returns null and Value throws.
            return xmlDoc_.XPathSelectElement(nodePath_).Value;
        }
        /// <summary>
        /// 設置xml document 中的特定節點節點值
        /// </summary>
        /// <param name="xmlDoc_">xml Documen物件</param>
        /// <param name="nodePath_">節點路徑</param>
        /// <param name="value_">要設定的值</param>
        public static void SetXmlValue(XDocument xmlDoc_, string nodePath_, string value_)
        {
            // Replaces all child nodes with one text node; nothing reaches disk until WriteXml.
            xmlDoc_.XPathSelectElement(nodePath_).Value = value_;
        }

        /// <summary>
        /// 將xml docuument寫入檔案
        /// </summary>
        /// <param name="xmlDoc_">xml Documen物件</param>
        /// <param name="File_">檔案路徑</param>
        public static void WriteXml(XDocument xmlDoc_, string File_)
        {
            xmlDoc_.Save(File_);
        }
        /// <summary>
        /// Serialze to XML Document
        /// </summary>
        /// <param name="input">object</param>
        /// <returns>XML Document</returns>
        public static XmlDocument SerializeToXmlDocument(object input)
        {
            // Built from the runtime type, so a derived object serializes as its own type.
            XmlSerializer ser = new XmlSerializer(input.GetType());
            XmlDocument xd = null;
            using (MemoryStream memStm = new MemoryStream())
            {
                ser.Serialize(memStm, input);
                // Rewind, or the reader would start at the end of the written data.
                memStm.Position = 0;

                XmlReaderSettings settings = new XmlReaderSettings();
                // Drops indentation whitespace so it does not become text nodes.
                settings.IgnoreWhitespace = true;

                using (var xtr = XmlReader.Create(memStm, settings))
                {
                    xd = new XmlDocument();
                    xd.Load(xtr);
                }
            }
            return xd;
        }
        /// <summary>
        /// Deserialize XML to C# Class
        /// </summary>
        public T Deserialize<T>(string file_)
        {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Open throws if the file is missing; the stream closes once Deserialize
            // returns.
            using (Stream reader = new FileStream(file_, FileMode.Open, FileAccess.Read))
            {
                // Call the Deserialize method to restore the object's state.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
