/*
 * Turns a license XML string into a License, whose feature element is mapped by Feature. Parse
 * encodes the string as UTF-8 bytes and reads them back through a StreamReader. Character checking
 * is turned off, so characters outside the XML character range do not stop the reader.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licgen.xml
{
    [XmlRoot("license")]
    public class License
    {
        // Complex element and you need to have its generated complex type object here
        [XmlElement("feature")]
        public Feature Feature { get; set; }

        public static License Parse(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(License));
            XmlReaderSettings settings = new XmlReaderSettings {CheckCharacters = false};
            using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            using (StreamReader reader = new StreamReader(stream))
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                // If the XML is malformed or does not match the License mapping, Deserialize
                // throws an InvalidOperationException instead of returning.
                return xmlSerializer.Deserialize(xmlReader) as License;
            }
        }
    }
}
