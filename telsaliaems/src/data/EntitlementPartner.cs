/*
 * Partner links of an entitlement. Each EntitlementPartner wraps one Partner, and
 * EntitlementPartners holds the list under the entitlementPartner key.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "entitlementPartner")]
    public class EntitlementPartner
    {
        /// <summary>
        /// Null when an entry has no partner object.
        /// </summary>
        [XmlElement(ElementName = "partner")]
        [JsonPropertyName("partner")]
        public Partner Partner { get; set; }
    }

    [XmlRoot(ElementName = "entitlementPartners")]
    public class EntitlementPartners
    {
        [XmlElement(ElementName = "entitlementPartner")]
        [JsonPropertyName("entitlementPartner")]
        public List<EntitlementPartner> EntitlementPartner { get; set; }
    }
}
