using System.Xml.Serialization;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// A null ProductVariant is left out of the XML, and an absent attribute loads back as null.
    /// </summary>
    [XmlRoot("ProductKey")]
    public class ProductKey
    {
        /// <summary>
        /// Product Key ID
        /// </summary>
        [XmlAttribute("pkid")]
        public string PKID { get; set; } = string.Empty;

        /// <summary>
        /// Product Variant
        /// </summary>
        [XmlAttribute("productvariant")]
        public string? ProductVariant { get; set; }

        /// <summary>
        /// ProductKey
        /// </summary>
        public ProductKey()
        {
        }

        /// <summary>
        /// ProductKey
        /// </summary>
        /// <param name="src"></param>
        public ProductKey(ProductKey src)
        {
            PKID = src.PKID;
            ProductVariant = src.ProductVariant;
        }
    }
}
