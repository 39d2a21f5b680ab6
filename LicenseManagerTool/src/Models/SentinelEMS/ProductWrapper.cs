/*
 * Wraps one product key from an entitlement record. It takes the package ID, the OfferType custom
 * attribute, the quantities and the state, and builds one FeatureWrapper per product feature. The
 * copy constructor deep-copies the feature list so that the copy and its source can be changed
 * independently.
 */
using System.Collections.Generic;
using telsalia.ems.data;

namespace LicenseManagerTool.Models.SentinelEMS
{
    /// <summary>
    /// Mirrors the product key state strings; any other string maps to NotSet.
    /// </summary>
    internal enum EProductState
    {
        Closed = -2,
        Disable = -1,
        NotSet = 0,
        Enable = 1,
    }

    internal class ProductWrapper
    {
        public string PackageID { get; private set; } = string.Empty;
        public string OfferType { get; private set; } = string.Empty;
        public int TotalQuantity { get; private set; }
        public int AvailableQuantity { get; private set; }
        public EProductState State { get; private set; }

        /// <summary>
        /// Like EntitlementWrapper.Products, the setter refills the owned list instead of replacing
        /// the reference.
        /// </summary>
        public List<FeatureWrapper> Features
        {
            get => _features;
            set
            {
                _features.Clear();
                _features.AddRange(value);
            }
        }

        private readonly List<FeatureWrapper> _features = new List<FeatureWrapper>();

        public ProductWrapper(ProductKey productKey)
        {
            PackageID = productKey.PkId;
            // Only the attribute named exactly "OfferType" is used. If it appears more than once,
            // the last one wins, and if it is absent, OfferType stays empty.
            foreach (var attribute in productKey.CustomAttributes.CustomAttribute)
            {
                if (attribute.Name == "OfferType")
                {
                    OfferType = attribute.Value;
                }
            }

            TotalQuantity = productKey.TotalQuantity;
            AvailableQuantity = productKey.AvailableQuantity;
            State = GetProductState(productKey.State);
            // Expects the whole chain from Item down to ItemProductFeatures to be non-null.
            // Features are added in source order.
            foreach (var feature in productKey.Item.ItemProduct.ItemProductFeatures.ItemProductFeature)
            {
                Features.Add(new FeatureWrapper(feature));
            }
        }

        public ProductWrapper(ProductWrapper src)
        {
            PackageID = src.PackageID;
            OfferType = src.OfferType;
            TotalQuantity = src.TotalQuantity;
            AvailableQuantity = src.AvailableQuantity;
            State = src.State;
            // Each feature is copied with the FeatureWrapper copy constructor, so the two products
            // share no feature objects.
            foreach (var feature in src.Features)
            {
                Features.Add(new FeatureWrapper(feature));
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "enable" in lower case yields NotSet.
        /// </summary>
        private EProductState GetProductState(string stateString)
        {
            if (stateString == "ENABLE")
            {
                return EProductState.Enable;
            }
            else if (stateString == "DISABLE")
            {
                return EProductState.Disable;
            }
            else if (stateString == "CLOSED")
            {
                return EProductState.Closed;
            }
            else
            {
                return EProductState.NotSet;
            }
        }
    }
}
