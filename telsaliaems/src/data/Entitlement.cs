/*
 * Typed form of one entitlement, as found inside the GetEntitlementResult envelope. Booleans and
 * strings map one to one onto JSON keys. Nested parts such as expiry, customer, contact, partners,
 * custom attributes, fingerprints, product keys and entitlement attributes are separate objects
 * and stay null when absent. Dates and state are kept as the raw strings of the reply and are not
 * parsed.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "feature")]
    public class Entitlement
    {
        /// <summary>
        /// Value types such as this bool read as false when the key is missing, so false also
        /// covers absence.
        /// </summary>
        [XmlElement(ElementName = "entitlementAsWhole")]
        [JsonPropertyName("entitlementAsWhole")]
        public bool EntitlementAsWhole { get; set; }
        /// <summary>
        /// Null when the reply has no expiry object, so check it before reading NeverExpires or
        /// EndDate.
        /// </summary>
        [XmlElement(ElementName = "expiry")]
        [JsonPropertyName("expiry")]
        public Expiry Expiry { get; set; }
        [XmlElement(ElementName = "customer")]
        [JsonPropertyName("customer")]
        public Customer Customer { get; set; }
        [XmlElement(ElementName = "contact")]
        [JsonPropertyName("contact")]
        public Contact Contact { get; set; }
        [XmlElement(ElementName = "entitlementPartners")]
        [JsonPropertyName("entitlementPartners")]
        public EntitlementPartners EntitlementPartners { get; set; }
        [XmlElement(ElementName = "activationAllowed")]
        [JsonPropertyName("activationAllowed")]
        public bool ActivationAllowed { get; set; }
        [XmlElement(ElementName = "revocationAllowed")]
        [JsonPropertyName("revocationAllowed")]
        public bool RevocationAllowed { get; set; }
        [XmlElement(ElementName = "sendNotification")]
        [JsonPropertyName("sendNotification")]
        public bool SendNotification { get; set; }
        [XmlElement(ElementName = "isTest")]
        [JsonPropertyName("isTest")]
        public bool IsTest { get; set; }
        [XmlElement(ElementName = "customAttributes")]
        [JsonPropertyName("customAttributes")]
        public CustomAttributes CustomAttributes { get; set; }
        [XmlElement(ElementName = "entitlementFingerprints")]
        [JsonPropertyName("entitlementFingerprints")]
        public EntitlementFingerprints EntitlementFingerprints { get; set; }
        [XmlElement(ElementName = "productKeys")]
        [JsonPropertyName("productKeys")]
        public ProductKeys ProductKeys { get; set; }
        [XmlElement(ElementName = "entitlementAttributes")]
        [JsonPropertyName("entitlementAttributes")]
        public EntitlementAttributes EntitlementAttributes { get; set; }
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "externalId")]
        [JsonPropertyName("externalId")]
        public string ExternalID { get; set; } = string.Empty;
        /// <summary>
        /// Kept as the text the server sends. Any parsing or time zone handling is left to the
        /// caller.
        /// </summary>
        [XmlElement(ElementName = "creationDate")]
        [JsonPropertyName("creationDate")]
        public string CreationDate { get; set; } = string.Empty;
        [XmlElement(ElementName = "lastModifiedDate")]
        [JsonPropertyName("lastModifiedDate")]
        public string LastModifiedDate { get; set; } = string.Empty;
        [XmlElement(ElementName = "identifier")]
        [JsonPropertyName("identifier")]
        public string Identifier { get; set; } = string.Empty;
        /// <summary>
        /// Serialized as eId, the same name the request path uses for the identifier passed to
        /// GetEntitlementAsync.
        /// </summary>
        [XmlElement(ElementName = "eId")]
        [JsonPropertyName("eId")]
        public string EID { get; set; } = string.Empty;
        [XmlElement(ElementName = "startDate")]
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; } = string.Empty;
        /// <summary>
        /// A string, not a bool, so the value is kept as the text the input supplies.
        /// </summary>
        [XmlElement(ElementName = "userRegistration")]
        [JsonPropertyName("userRegistration")]
        public string UserRegistration { get; set; } = string.Empty;
        [XmlElement(ElementName = "refId1")]
        [JsonPropertyName("refId1")]
        public string RefId1 { get; set; } = string.Empty;
        [XmlElement(ElementName = "refId2")]
        [JsonPropertyName("refId2")]
        public string RefId2 { get; set; } = string.Empty;
        /// <summary>
        /// A free-form string; no set of allowed values is enforced here.
        /// </summary>
        [XmlElement(ElementName = "state")]
        [JsonPropertyName("state")]
        public string State { get; set; } = string.Empty;
        [XmlElement(ElementName = "ccEmail")]
        [JsonPropertyName("ccEmail")]
        public string CcEmail { get; set; } = string.Empty;
    }
}
