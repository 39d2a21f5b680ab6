/*
 * Serializable fingerprint record for a product variant, mapping ID and FriendlyName to the same
 * camelCase names in XML and JSON.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("productVariantFingerprint")]
  public class ProductVariantFingerprint
  {
    [XmlElement("id")]
    [JsonPropertyName("id")]
    public string ID { get; set; } = string.Empty;

    [XmlElement("friendlyName")]
    [JsonPropertyName("friendlyName")]
    public string FriendlyName { get; set; } = string.Empty;
  }
}
