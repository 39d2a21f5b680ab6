/*
 * Expiry terms of an entitlement.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "expiry")]
    public class Expiry
    {
        /// <summary>
        /// NeverExpires and ExpiryInDays read as false and 0 when missing, so a missing value looks
        /// the same as an explicit false or zero. EndDate stays the raw string.
        /// </summary>
        [XmlElement(ElementName = "neverExpires")]
        [JsonPropertyName("neverExpires")]
        public bool NeverExpires { get; set; }
        [XmlElement(ElementName = "expiryInDays")]
        [JsonPropertyName("expiryInDays")]
        public int ExpiryInDays { get; set; }
        [XmlElement(ElementName = "endDate")]
        [JsonPropertyName("endDate")]
        public string EndDate { get; set; } = string.Empty;
    }
}
