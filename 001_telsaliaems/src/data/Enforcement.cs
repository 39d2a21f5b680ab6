using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "enforcement")]
    public class Enforcement
    {
        /// <summary>
        /// None of these properties has JsonPropertyName, so JSON binding uses the exact property
        /// names, case-sensitively.
        /// </summary>
        [XmlElement(ElementName = "id")]
        public string ID { get; set; } = string.Empty;
        [XmlElement(ElementName = "name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "version")]
        public string Version { get; set; } = string.Empty;
    }
}
