/*
 * Internal envelope for the entitlement reply. Entitlements.GetEntitlementAsync returns
 * Entitlement when it is set, and otherwise throws based on ErrorResponse.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    internal class GetEntitlementResult
    {
        [XmlElement(ElementName = "entitlement")]
        [JsonPropertyName("entitlement")]
        public Entitlement Entitlement { get; set; }
        [XmlElement(ElementName = "errorResponse")]
        [JsonPropertyName("errorResponse")]
        public ErrorResponse ErrorResponse { get; set; }
    }
}
