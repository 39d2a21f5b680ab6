/*
 * Item model that may hold a suite, a product or both. Each reference is null when its key is
 * absent.
 */
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "item")]
    public class Item
    {
        [XmlElement(ElementName = "itemSuite")]
        [JsonPropertyName("itemSuite")]
        public ItemSuite ItemSuite { get; set; }
        [XmlElement(ElementName = "itemProduct")]
        [JsonPropertyName("itemProduct")]
        public ItemProduct ItemProduct { get; set; }
    }
}
