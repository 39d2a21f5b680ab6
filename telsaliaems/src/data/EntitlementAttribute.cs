/*
 * Entitlement-level attribute models and their list wrapper, mapped for JSON and XML. Unlike
 * Attribute, EncodeToBase64 here is a string, so the input must give it as a JSON string or leave
 * it out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "entitlementAttribute")]
    public class EntitlementAttribute
    {
        /// <summary>
        /// Reads as false when the key is absent.
        /// </summary>
        [XmlElement(ElementName = "isSANL")]
        [JsonPropertyName("isSANL")]
        public bool IsSANL { get; set; }
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; } = string.Empty;
        [XmlElement(ElementName = "encodeToBase64")]
        [JsonPropertyName("encodeToBase64")]
        public string EncodeToBase64 { get; set; } = string.Empty;
        [XmlElement(ElementName = "groupName")]
        [JsonPropertyName("groupName")]
        public string GroupName { get; set; } = string.Empty;
        [XmlElement(ElementName = "subGroupName")]
        [JsonPropertyName("subGroupName")]
        public string SubGroupName { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "entitlementAttributes")]
    public class EntitlementAttributes
    {
        /// <summary>
        /// Null when the input has no entitlementAttribute key.
        /// </summary>
        [XmlElement(ElementName = "entitlementAttribute")]
        [JsonPropertyName("entitlementAttribute")]
        public List<EntitlementAttribute> EntitlementAttribute { get; set; }
    }
}
