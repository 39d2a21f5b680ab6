/*
 * Copies the entitlement fields the tool uses, its ID, the customer identifier and name, and one
 * ProductWrapper per product key, into a plain object; the second constructor makes a copy whose
 * product wrappers are new objects.
 */
#nullable enable

using telsalia.ems.data;
using System.Collections.Generic;

namespace LicenseSettingTool.Models.SentinelEMS
{
    /// <summary>
    /// アクティベーション情報
    /// </summary>
    internal class EntitlementWrapper
    {
        public string EID { get; set; } = string.Empty;
        public string CustomerID { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public List<ProductWrapper> Products
        {
            get
            {
                return _products;
            }
            // The setter refills the existing list instead of replacing it, so a reference taken
            // from the getter stays the one the wrapper uses.
            set
            {
                _products.Clear();
                _products.AddRange(value);
            }
        }
        /// <summary>
        /// Field initializers run before constructor bodies, so this list already exists when the
        /// constructors call Products.Add.
        /// </summary>
        private readonly List<ProductWrapper> _products = new List<ProductWrapper>();

        public EntitlementWrapper(Entitlement entitlement)
        {
            EID = entitlement.EID;
            CustomerID = entitlement.Customer.Identifier;
            CustomerName = entitlement.Customer.Name;
            foreach (var productKey in entitlement.ProductKeys.ProductKey)
            {
                Products.Add(new ProductWrapper(productKey));
            }
        }

        public EntitlementWrapper(EntitlementWrapper src)
        {
            EID = src.EID;
            CustomerID = src.CustomerID;
            CustomerName = src.CustomerName;
            foreach (var product in src.Products)
            {
                Products.Add(new ProductWrapper(product));
            }
        }
    }
}
