using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("variantProduct")]
  public class VariantProduct
  {
    /// <summary>
    /// Without JsonPropertyName, JSON uses PascalCase names such as VariantId and will not match
    /// camelCase fields by default.
    /// </summary>
    [XmlElement("variantId")]
    public string VariantId { get; set; } = string.Empty;

    [XmlElement("identifier")]
    public string Identifier { get; set; } = string.Empty;

    [XmlElement("variantInfo")]
    public string VariantInfo { get; set; } = string.Empty;

    /// <summary>
    /// Each commonLicenseAttributes element becomes one list item. ProductKey instead holds this
    /// field as a single object.
    /// </summary>
    [XmlElement("commonLicenseAttributes")]
    public List<CommonLicenseAttribute> CommonLicenseAttributes { get; set; }

    [XmlElement("activationAttributes")]
    public ActivationAttributes ActivationAttributes { get; set; }

    [XmlElement("productVariantFingerprints")]
    public List<ProductVariantFingerprint> ProductVariantFingerprints { get; set; }
  }

  [XmlRoot("variantProducts")]
  public class VariantProducts
  {
    [XmlElement("variantProduct")]
    [JsonPropertyName("variantProduct")]
    public List<VariantProduct> VariantProduct { get; set; }
  }
}
