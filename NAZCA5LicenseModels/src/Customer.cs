using System.Collections.Generic;

using System.Xml.Serialization;

namespace NAZCA5.License.Models
{
    [XmlRoot("Customer")]
    public class Customer
    {
        /// <summary>
        /// Id
        /// </summary>
        [XmlAttribute("id")]
        public string ID { get; set; } = string.Empty;

        /// <summary>
        /// List of Product Keys
        /// </summary>
        [XmlArray("ProductKeys")]
        [XmlArrayItem("ProductKey")]
        public List<ProductKey> ProductKeys { get; set; } = [];

        /// <summary>
        /// Customer
        /// </summary>
        public Customer()
        {
        }

        /// <summary>
        /// Customer
        /// </summary>
        /// <param name="src"></param>
        public Customer(Customer src)
        {
            ID = src.ID;
            // This copies the list but not its ProductKey objects, so both customers hold the same
            // key instances and an edit to a key shows in both.
            ProductKeys = new List<ProductKey>(src.ProductKeys);
        }
    }
}
