/*
 * Error body returned in place of an entitlement. SentinelEmsException takes its Description and
 * errorCode.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "errorResponse")]
    public class ErrorResponse
    {
        /// <summary>
        /// Has no JsonPropertyName, so System.Text.Json matches the property name errorCode itself,
        /// case-sensitively by default. It reads as 0 when absent.
        /// </summary>
        [XmlElement(ElementName = "errorCode")]
        public int errorCode { get; set; }
        [XmlElement(ElementName = "description")]
        [JsonPropertyName("description")]
        public string Description { get; set; } = string.Empty;
        [XmlElement(ElementName = "developerMessage")]
        [JsonPropertyName("developerMessage")]
        public string DeveloperMessage { get; set; } = string.Empty;
    }
}
