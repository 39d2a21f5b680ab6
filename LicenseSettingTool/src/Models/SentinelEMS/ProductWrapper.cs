/*
 * Flattens a product key into the values the tool shows: package ID, an OfferType taken from the
 * key's custom attributes, total and available quantities, a state enum and one FeatureWrapper per
 * feature of the key's item. Scalar properties have private setters, so after construction only
 * the Features list changes, and the copy constructor builds a new wrapper from an existing one.
 */
#nullable enable

using telsalia.ems.data;
using System.Collections.Generic;

namespace LicenseSettingTool.Models.SentinelEMS
{
    /// <summary>
    /// プロダクト情報
    /// </summary>
    internal class ProductWrapper
    {
        public string PackageID { get; private set; } = string.Empty;
        public string OfferType { get; private set; } = string.Empty;
        public int TotalQuantity { get; private set; } = 0;
        public int AvailableQuantity { get; private set; } = 0;
        public EProductState State { get; private set; } = EProductState.NotSet;
        public List<FeatureWrapper> Features
        {
            get
            {
                return _features;
            }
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
            // Every custom attribute is scanned, so if several are named "OfferType" the last one
            // wins; with none, OfferType stays empty.
            foreach (var customAttribute in productKey.CustomAttributes.CustomAttribute)
            {
                if (customAttribute.Name == "OfferType")
                {
                    OfferType = customAttribute.Value;
                }
            }
            TotalQuantity = productKey.TotalQuantity;
            AvailableQuantity = productKey.AvailableQuantity;
            State = GetProductState(productKey.State);
            // Features are read from the nested item path, each becoming a FeatureWrapper added to
            // the list made by the field initializer.
            foreach(var feature in productKey.Item.ItemProduct.ItemProductFeatures.ItemProductFeature)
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
            foreach (var feature in src.Features)
            {
                Features.Add(new FeatureWrapper(feature));
            }
        }


        /// <summary>
        /// Matches the exact upper-case strings only; lower-case text, null or any other value maps
        /// to NotSet.
        /// </summary>
        private EProductState GetProductState(string stateString)
        {
            switch (stateString)
            {
                case "ENABLE":
                    return EProductState.Enable;
                case "DISABLE":
                    return EProductState.Disable;
                case "CLOSED":
                    return EProductState.Closed;
                default:
                    break;
            }
            return EProductState.NotSet;
        }
    }
}
