/*
 * Copies an entitlement record's ID, its customer identifier and name, and its product keys into a
 * plain tree of ProductWrapper and FeatureWrapper objects. The second constructor deep-copies an
 * existing wrapper, building new product and feature wrappers so that the copy does not share them
 * with the source.
 */
using System.Collections.Generic;
using telsalia.ems.data;

namespace LicenseManagerTool.Models.SentinelEMS
{
    internal class EntitlementWrapper
    {
        public string EID { get; set; } = string.Empty;
        
        public string CustomerID { get; set; } = string.Empty;
        
        public string CustomerName { get; set; } = string.Empty;
        
        /// <summary>
        /// The setter keeps the owned list instance and replaces its contents, so any existing
        /// reference to Products stays valid.
        /// </summary>
        public List<ProductWrapper> Products
        {
            get => _products;
            set
            {
                _products.Clear();
                _products.AddRange(value);
            }
        }

        private readonly List<ProductWrapper> _products = new List<ProductWrapper>();

        public EntitlementWrapper(Entitlement entitlement)
        {
            EID = entitlement.EID;
            CustomerID = entitlement.Customer.Identifier;
            CustomerName = entitlement.Customer.Name;
            // Requires Customer and ProductKeys to be non-null. Each product key becomes one
            // ProductWrapper, in source order.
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
