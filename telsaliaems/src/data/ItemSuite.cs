/*
 * Suite side of an item: one Suite plus the ItemProducts it contains, both null when absent.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "itemSuite")]
    public class ItemSuite
    {
        [XmlElement(ElementName = "suite")]
        [JsonPropertyName("suite")]
        public Suite Suite { get; set; }
        [XmlElement(ElementName = "itemProducts")]
        [JsonPropertyName("itemProducts")]
        public ItemProducts ItemProducts { get; set; }
    }
}
