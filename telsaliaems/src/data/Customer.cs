/*
 * Customer model with four string keys: id, name, identifier and externalId. Each defaults to
 * string.Empty, so a missing field reads as empty, and callers cannot tell an absent value from an
 * empty one.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "customer")]
    public class Customer
    {
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "identifier")]
        [JsonPropertyName("identifier")]
        public string Identifier { get; set; } = string.Empty;
        [XmlElement(ElementName = "externalId")]
        [JsonPropertyName("externalId")]
        public string ExternalID { get; set; } = string.Empty;
    }
}
