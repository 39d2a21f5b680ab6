/*
 * Maps one commonLicenseAttribute, and a commonLicenseAttributes root listing them, to matching
 * XML element and JSON key names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "commonLicenseAttribute")]
    public class CommonLicenseAttribute
    {
        [XmlElement(ElementName = "attribute")]
        [JsonPropertyName("attribute")]
        public Attribute Attribute { get; set; }
    }

    [XmlRoot(ElementName = "commonLicenseAttributes")]
    public class CommonLicenseAttributes
    {
        /// <summary>
        /// Items repeat directly under the root without a wrapper; with no initializer, a missing
        /// JSON key leaves this null.
        /// </summary>
        [XmlElement(ElementName = "commonLicenseAttribute")]
        [JsonPropertyName("commonLicenseAttribute")]
        public List<CommonLicenseAttribute> CommonLicenseAttribute { get; set; }
    }
}
