using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace zalnoRel.Xml
{
    /// <summary>
    /// Has no members, so it holds no state or behaviour.
    /// </summary>
    public class zalnoRelXml
    {

    }
}
