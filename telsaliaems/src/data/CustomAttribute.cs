/*
 * Name and value custom attributes, plus the wrapper that holds them as a list under the
 * customAttribute key in JSON or XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    /// <summary>
    /// customAttribute.
    /// </summary>
    [XmlRoot(ElementName = "customAttribute")]
    public class CustomAttribute
    {
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; } = string.Empty;
    }

    /// <summary>
    /// customAttributes.
    /// </summary>
    [XmlRoot(ElementName = "customAttributes")]
    public class CustomAttributes
    {
        /// <summary>
        /// Null, not an empty list, when the input has no customAttribute entries.
        /// </summary>
        [XmlElement(ElementName = "customAttribute")]
        [JsonPropertyName("customAttribute")]
        public List<CustomAttribute> CustomAttribute { get; set; }
    }
}
