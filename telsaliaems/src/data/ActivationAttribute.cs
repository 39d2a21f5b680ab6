/*
 * Activation attribute models that work with both XmlSerializer and System.Text.Json through
 * paired element and property names. ActivationAttributes wraps the list under the singular key,
 * and each ActivationAttribute may point to one AssociatedAttribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    /// <summary>
    /// String properties start as string.Empty, so a field missing from the input reads as empty
    /// rather than null. An explicit JSON null still sets null.
    /// </summary>
    [XmlRoot(ElementName = "activationAttribute")]
    public class ActivationAttribute
    {
        [XmlElement(ElementName = "readOnly")]
        [JsonPropertyName("readOnly")]
        public bool ReadOnly { get; set; }
        [XmlElement(ElementName = "mandatory")]
        [JsonPropertyName("mandatory")]
        public bool Mandatory { get; set; }
        /// <summary>
        /// Stays null when the input has no associatedAttribute object.
        /// </summary>
        [XmlElement(ElementName = "associatedAttribute")]
        [JsonPropertyName("associatedAttribute")]
        public AssociatedAttribute AssociatedAttribute { get; set; }
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; } = string.Empty;
        [XmlElement(ElementName = "groupName")]
        [JsonPropertyName("groupName")]
        public string GroupName { get; set; } = string.Empty;
        [XmlElement(ElementName = "subGroupName")]
        [JsonPropertyName("subGroupName")]
        public string SubGroupName { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "namedUsers")]
    public class ActivationAttributes
    {
        /// <summary>
        /// With XmlElement on a list, XmlSerializer writes each item as a repeated
        /// activationAttribute element with no extra wrapper. In JSON this is an array under that
        /// key, and it is null when the key is absent.
        /// </summary>
        [XmlElement(ElementName = "activationAttribute")]
        [JsonPropertyName("activationAttribute")]
        public List<ActivationAttribute> ActivationAttribute { get; set; }
    }

    public class AssociatedAttribute
    {
        [XmlElement(ElementName = "readOnly")]
        [JsonPropertyName("readOnly")]
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Lower-case property name. The serialized names come from the attributes, so renaming the
        /// property would not change the format.
        /// </summary>
        [XmlElement(ElementName = "mandatory")]
        [JsonPropertyName("mandatory")]
        public bool mandatory { get; set; }
        [XmlElement(ElementName = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
        [XmlElement(ElementName = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; } = string.Empty;
    }
}
