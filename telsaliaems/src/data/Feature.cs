/*
 * Feature model with a numeric identifier, a name and version pair, and string id and external id.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "feature")]
    public class Feature
    {
        /// <summary>
        /// An int, so System.Text.Json needs a JSON number here. A quoted value fails
        /// deserialization, and a missing one reads as 0.
        /// </summary>
        [XmlElement(ElementName = "identifier")]
        [JsonPropertyName("identifier")]
        public int Identifier { get; set; }
        [XmlElement(ElementName = "nameVersion")]
        [JsonPropertyName("nameVersion")]
        public NameVersion NameVersion { get; set; }
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "externalId")]
        [JsonPropertyName("externalId")]
        public string ExternalID { get; set; } = string.Empty;
    }
}
