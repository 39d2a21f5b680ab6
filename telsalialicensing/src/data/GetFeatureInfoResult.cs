/*
 * Deserializes a feature or license info reply into its feature element and an optional status
 * element. LicensingManager throws when StatusInfo is set and otherwise returns FeatureInfo. Parse
 * reads the UTF-8 text with character checking off, and an absent element leaves its property
 * null.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    [XmlRoot("sentinelInfo")]
    public class GetFeatureInfoResult
    {
        public static GetFeatureInfoResult Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(GetFeatureInfoResult));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as GetFeatureInfoResult;
            }
        }

        [XmlElement("feature")]
        public FeatureInfo FeatureInfo { get; set; }

        [XmlElement("status")]
        public StatusInfo StatusInfo { get; set; }
    }
}
