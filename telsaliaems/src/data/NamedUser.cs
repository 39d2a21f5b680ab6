/*
 * Describes a named user by name and two date strings, plus a namedUsers root listing them, under
 * matching XML and JSON names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "namedUser")]
    public class NamedUser
    {
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Dates stay as raw text; nothing here parses or checks their format.
        /// </summary>
        [XmlElement(ElementName = "creationDate")]
        [JsonPropertyName("creationDate")]
        public string CreationDate { get; set; } = string.Empty;
        [XmlElement(ElementName = "lastModifiedDate")]
        [JsonPropertyName("lastModifiedDate")]
        public string LastModifiedDate { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "namedUsers")]
    public class NamedUsers
    {
        /// <summary>
        /// Items repeat directly under namedUsers without a wrapper; a missing JSON key leaves this
        /// null.
        /// </summary>
        [XmlElement(ElementName = "namedUser")]
        [JsonPropertyName("namedUser")]
        public List<NamedUser> NamedUser { get; set; }
    }
}
