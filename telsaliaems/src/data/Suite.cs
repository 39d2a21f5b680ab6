/*
 * Maps a suite record to XML and JSON with matching names; NameVersion stays null when its element
 * is absent.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("suite")]
  public class Suite
  {
    [XmlElement("nameVersion")]
    [JsonPropertyName("nameVersion")]
    public NameVersion NameVersion { get; set; }

    [XmlElement("id")]
    [JsonPropertyName("id")]
    public string ID { get; set; } = string.Empty;
  }
}
