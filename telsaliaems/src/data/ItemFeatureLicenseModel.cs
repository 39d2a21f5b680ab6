/*
 * Pairs a LicenseModel with the Attributes set for one item feature. Either one is null when
 * missing from the input.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "itemFeatureLicenseModel")]
    public class ItemFeatureLicenseModel
    {
        [XmlElement(ElementName = "licenseModel")]
        [JsonPropertyName("licenseModel")]
        public LicenseModel LicenseModel { get; set; }
        [XmlElement(ElementName = "attributes")]
        [JsonPropertyName("attributes")]
        public Attributes Attributes { get; set; }
    }
}
