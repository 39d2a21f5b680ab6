using System.Xml.Serialization;

namespace telsalia.ems.data
{
  /// <summary>
  /// This type has no JSON names, so System.Text.Json uses the C# property names as written.
  /// </summary>
  [XmlRoot("productVariantFingerprint")]
  public class ProductVariantFingerprint
  {
    [XmlElement("id")]
    public string ID { get; set; } = string.Empty;

    [XmlElement("friendlyName")]
    public string FriendlyName { get; set; } = string.Empty;
  }
}
