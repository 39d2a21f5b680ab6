/*
 * Contact model holding an id and an email id, both string.Empty when the input omits them.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "contact")]
    public class Contact
    {
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "emailId")]
        [JsonPropertyName("emailId")]
        public string EmailID { get; set; } = string.Empty;
    }
}
