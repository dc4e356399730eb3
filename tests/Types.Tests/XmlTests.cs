/*
 * Checks readParameters and the XmlRWM read, set and write calls against one temp XML file per
 * test instance, which Dispose deletes. File.Delete does not throw for a missing file, so the test
 * that never writes the file still cleans up.
 */
using System;
using System.IO;
using System.Xml.Linq;
using xLab.Xml;
using Xunit;

namespace Types.Tests
{
    public class XmlTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "xlabxml_" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void ReadParameters_turns_every_leaf_into_an_entry_and_numbers_repeated_names()
        {
            File.WriteAllText(file,
                "<Config><Server><Host>127.0.0.1</Host><Port>3306</Port></Server>" +
                "<Proxy><Port>8080</Port></Proxy><Port>21</Port><Empty/></Config>");

            var parameters = XmlToDictionary.readParameters(file);

            // The five leaves are Host, three Port elements and Empty. The container elements
            // Config, Server and Proxy produce no entries.
            Assert.Equal(5, parameters.Count);
            Assert.Equal("127.0.0.1", parameters["Host"]);
            Assert.Equal("3306", parameters["Port"]);
            // The first Port keeps its plain name; later ones get _0 and _1 in document order.
            Assert.Equal("8080", parameters["Port_0"]);
            Assert.Equal("21", parameters["Port_1"]);
            Assert.Equal("", parameters["Empty"]);
            Assert.Equal(3306, parameters.ParamInt("Port"));
        }

        [Fact]
        public void ReadParameters_of_a_missing_file_is_empty()
        {
            Assert.Empty(XmlToDictionary.readParameters(file));
        }

        [Fact]
        public void A_node_value_set_and_written_reads_back_from_the_file()
        {
            File.WriteAllText(file, "<Config><Server><Port>3306</Port></Server></Config>");

            XDocument doc = XmlRWM.ReadXml(file);
            // The path lists element names from the root down, separated by slashes.
            XmlRWM.SetXmlValue(doc, "Config/Server/Port", "3307");
            XmlRWM.WriteXml(doc, file);

            Assert.Equal("3307", XmlRWM.GetXmlValue(XmlRWM.ReadXml(file), "Config/Server/Port"));
        }
    }
}
