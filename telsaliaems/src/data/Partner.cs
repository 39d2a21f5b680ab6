/*
 * Partner model with id, name, identifier and externalId, the same four keys as Customer. It is
 * reached through EntitlementPartner.Partner, and missing fields read as string.Empty.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "partner")]
    public class Partner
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
