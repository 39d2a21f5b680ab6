using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "commonLicenseAttribute")]
    public class CommonLicenseAttribute
    {
        /// <summary>
        /// This property has no JsonPropertyName, so System.Text.Json matches "Attribute"
        /// case-sensitively by default and a "attribute" key is not bound.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public Attribute Attribute { get; set; }
    }

    [XmlRoot(ElementName = "commonLicenseAttributes")]
    public class CommonLicenseAttributes
    {
        [XmlElement(ElementName = "commonLicenseAttribute")]
        [JsonPropertyName("commonLicenseAttribute")]
        public List<CommonLicenseAttribute> CommonLicenseAttribute { get; set; }
    }
}
