/*
 * Product side of an item tree. ItemProducts lists ItemProduct entries, each pairing a Product
 * with its ItemProductFeatures, and each ItemProductFeature joins a Feature to its
 * ItemFeatureLicenseModel. Every list and nested object is null when absent, so walking the tree
 * needs a null check at each level.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
    [XmlRoot(ElementName = "itemProduct")]
    public class ItemProduct
    {
        [XmlElement(ElementName = "product")]
        [JsonPropertyName("product")]
        public Product Product { get; set; }
        [XmlElement(ElementName = "itemProductFeatures")]
        [JsonPropertyName("itemProductFeatures")]
        public ItemProductFeatures ItemProductFeatures { get; set; }
    }

    [XmlRoot(ElementName = "itemProductFeature")]
    public class ItemProductFeature
    {
        [XmlElement(ElementName = "feature")]
        [JsonPropertyName("feature")]
        public Feature Feature { get; set; }
        [XmlElement(ElementName = "itemFeatureLicenseModel")]
        [JsonPropertyName("itemFeatureLicenseModel")]
        public ItemFeatureLicenseModel ItemFeatureLicenseModel { get; set; }
        /// <summary>
        /// Multiplier and state are kept as strings, not numbers or enums, and read as empty when
        /// missing.
        /// </summary>
        [XmlElement(ElementName = "featureMultiplier")]
        [JsonPropertyName("featureMultiplier")]
        public string FeatureMultiplier { get; set; } = string.Empty;
        [XmlElement(ElementName = "itemFeatureState")]
        [JsonPropertyName("itemFeatureState")]
        public string ItemFeatureState { get; set; } = string.Empty;
    }

    [XmlRoot(ElementName = "itemProductFeatures")]
    public class ItemProductFeatures
    {
        [XmlElement(ElementName = "itemProductFeature")]
        [JsonPropertyName("itemProductFeature")]
        public List<ItemProductFeature> ItemProductFeature { get; set; }
    }

    [XmlRoot(ElementName = "itemProducts")]
    public class ItemProducts
    {
        /// <summary>
        /// Reached from ItemSuite.ItemProducts. In XML the entries repeat as itemProduct elements.
        /// </summary>
        [XmlElement(ElementName = "itemProduct")]
        [JsonPropertyName("itemProduct")]
        public List<ItemProduct> ItemProduct { get; set; }
    }
}
