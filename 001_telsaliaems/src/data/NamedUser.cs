using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "namedUser")]
    public class NamedUser
    {
        /// <summary>
        /// These fields have no JsonPropertyName, so their JSON keys must match the exact property
        /// names, case-sensitively.
        /// </summary>
        [XmlElement(ElementName = "name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "creationDate")]
        public string CreationDate { get; set; } = string.Empty;
        [XmlElement(ElementName = "lastModifiedDate")]
        public string LastModifiedDate { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "namedUsers")]
    public class NamedUsers
    {
        [XmlElement(ElementName = "namedUser")]
        [JsonPropertyName("namedUser")]
        public List<NamedUser> NamedUser { get; set; }
    }
}
