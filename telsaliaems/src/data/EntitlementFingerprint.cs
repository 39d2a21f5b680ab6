/*
 * Fingerprint references attached to an entitlement, each an id with a friendly name, plus the
 * list wrapper used by Entitlement.EntitlementFingerprints.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "entitlementFingerprint")]
    public class EntitlementFingerprint
    {
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "friendlyName")]
        [JsonPropertyName("friendlyName")]
        public string FriendlyName { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "entitlementFingerprints")]
    public class EntitlementFingerprints
    {
        /// <summary>
        /// XmlSerializer writes the items as repeated entitlementFingerprint elements, and JSON
        /// reads them from an array under that key.
        /// </summary>
        [XmlElement(ElementName = "entitlementFingerprint")]
        [JsonPropertyName("entitlementFingerprint")]
        public List<EntitlementFingerprint> EntitlementFingerprint { get; set; }
    }
}
