/*
 * Maps variant product data to and from XML and JSON, with VariantProducts as the root holding the
 * variant list; each VariantProduct nests fingerprint, license and activation objects under
 * element names that match their JSON names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("variantProduct")]
  public class VariantProduct
  {
    /// <summary>
    /// String properties start as an empty string, so a missing element or JSON property leaves an
    /// empty string rather than null.
    /// </summary>
    [XmlElement("variantId")]
    [JsonPropertyName("variantId")]
    public string VariantId { get; set; } = string.Empty;

    [XmlElement("identifier")]
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; } = string.Empty;

    [XmlElement("variantInfo")]
    [JsonPropertyName("variantInfo")]
    public string VariantInfo { get; set; } = string.Empty;

    /// <summary>
    /// Each commonLicenseAttributes element becomes one list item. ProductKey instead holds this
    /// field as a single object.
    /// </summary>
    [XmlElement("commonLicenseAttributes")]
    [JsonPropertyName("commonLicenseAttributes")]
    public List<CommonLicenseAttribute> CommonLicenseAttributes { get; set; }

    [XmlElement("activationAttributes")]
    [JsonPropertyName("activationAttributes")]
    public ActivationAttributes ActivationAttributes { get; set; }

    /// <summary>
    /// With XmlElement on a list, fingerprints repeat inline with no wrapper element, each named
    /// productVariantFingerprints; ProductVariantFingerprint's own XmlRoot name is not used here.
    /// </summary>
    [XmlElement("productVariantFingerprints")]
    [JsonPropertyName("productVariantFingerprints")]
    public List<ProductVariantFingerprint> ProductVariantFingerprints { get; set; }
  }

  [XmlRoot("variantProducts")]
  public class VariantProducts
  {
    /// <summary>
    /// This list has no initializer, so JSON input without a variantProduct property leaves it
    /// null.
    /// </summary>
    [XmlElement("variantProduct")]
    [JsonPropertyName("variantProduct")]
    public List<VariantProduct> VariantProduct { get; set; }
  }
}
