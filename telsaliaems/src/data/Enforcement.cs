/*
 * Carries an enforcement's id, name and version as strings under matching XML and JSON names.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "enforcement")]
    public class Enforcement
    {
        /// <summary>
        /// Strings start empty, so a missing element or key yields empty text rather than null.
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonPropertyName("id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "version")]
        [JsonPropertyName("version")]
        public string Version { get; set; } = string.Empty;
    }
}
