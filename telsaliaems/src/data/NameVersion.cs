/*
 * Name and version pair of a Feature. Version is a string, so no numeric ordering or comparison
 * applies to it.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "nameVersion")]
    public class NameVersion
    {
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "version")]
        [JsonPropertyName("version")]
        public string Version { get; set; } = string.Empty;
    }
}
