/*
 * Name and value attribute models with display text, plus a list wrapper, readable from JSON or
 * XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        [XmlElement(ElementName = "displayText")]
        [JsonPropertyName("displayText")]
        public string DisplayText { get; set; }
        /// <summary>
        /// Nullable, so a missing encodeToBase64 stays null instead of reading as false.
        /// </summary>
        [XmlElement(ElementName = "encodeToBase64")]
        [JsonPropertyName("encodeToBase64")]
        public bool? EncodeToBase64 { get; set; }
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "attributes")]
    public class Attributes
    {
        /// <summary>
        /// Null when the input has no attribute key.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        [JsonPropertyName("attribute")]
        public List<Attribute> Attribute { get; set; }
    }
}
