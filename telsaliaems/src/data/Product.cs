/*
 * Maps one product record to XML and JSON alike, with each property carrying the same name in both
 * formats.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("product")]
  public class Product
  {
    [XmlElement("nameVersion")]
    [JsonPropertyName("nameVersion")]
    public NameVersion NameVersion { get; set; }

    /// <summary>
    /// Strings start empty, so an absent element leaves empty text rather than null.
    /// </summary>
    [XmlElement("externalId")]
    [JsonPropertyName("externalId")]
    public string ExternalID { get; set; } = string.Empty;

    [XmlElement("id")]
    [JsonPropertyName("id")]
    public string ID { get; set; } = string.Empty;

    [XmlElement("identifier")]
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; } = string.Empty;
  }
}
