/*
 * Deserializes the local server info reply into its server element and an optional status element.
 * GetServerInfo throws on a status and otherwise returns ServerInfo; either property is null when
 * its element is missing. Parsing uses the same lenient UTF-8 reader setup as the other result
 * types.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    [XmlRoot("sentinelInfo")]
    public class GetServerInfoResult
    {
        public static GetServerInfoResult Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(GetServerInfoResult));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as GetServerInfoResult;
            }
        }

        [XmlElement("server")]
        public ServerInfo ServerInfo { get; set; }

        [XmlElement("status")]
        public StatusInfo StatusInfo { get; set; }
    }
}
