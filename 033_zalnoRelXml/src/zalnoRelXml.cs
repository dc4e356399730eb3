/*
 * Declares zalnoRelXml, an empty class in the xLab.Xml namespace.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace xLab.Xml
{
    public class zalnoRelXml
    {

    }
}
