/*
 * Flattens one product feature from an entitlement record into typed properties. The feature's
 * state string becomes an EFeatureState, and its named license-model attributes are parsed into
 * dates, counts, a license type, a deployment type and trial settings. The copy constructor
 * duplicates every property so that ProductWrapper can deep-copy its feature list.
 */
using System;
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models.Enums;

namespace LicenseManagerTool.Models.SentinelEMS
{
    /// <summary>
    /// Mirrors the feature state strings; any unrecognized string becomes NotSet.
    /// </summary>
    internal enum EFeatureState
    {
        Excluded = -1,
        NotSet = 0,
        Included = 1,
    }

    internal class FeatureWrapper
    {
        public string FeatureName { get; private set; } = string.Empty;
        
        public string FeatureVersion { get; private set; } = string.Empty;

        public EFeatureState FeatureState { get; private set; }
        
        public ELicenseType LicenseType { get; private set; } = ELicenseType.Original;

        public DeploymentType DeploymentType { get; private set; }
        
        public long Quantity { get; private set; }

        /// <summary>
        /// If START_DATE or END_DATE is missing or unparsable, the date stays at the
        /// construction-time clock value.
        /// </summary>
        public DateTime BirthTime { get; private set; } = DateTime.Now;
        
        public DateTime ExpiryTime { get; private set; } = DateTime.Now;

        public bool IsTrial { get; set; }
        
        public long TrialDays { get; set; }
        
        public string LicenseID { get; private set; } = string.Empty;
        
        public DateTime MaintenanceTerm { get; private set; } = DateTime.MinValue;
        
        public FeatureWrapper(telsalia.ems.data.ItemProductFeature feature)
        {
            FeatureName = feature.Feature.NameVersion.Name;
            FeatureVersion = feature.Feature.NameVersion.Version;
            FeatureState = GetFeatureState(feature.ItemFeatureState);
            // Attribute names are matched exactly and case-sensitively, and unknown names are
            // ignored. If a name repeats, the later value overwrites the earlier one. A value that
            // fails to parse leaves the current default in place.
            foreach (var attribute in feature.ItemFeatureLicenseModel.Attributes.Attribute)
            {
                switch (attribute.Name)
                {
                    case "START_DATE":
                        // DateTime.TryParse uses the current culture, so the accepted formats
                        // depend on the machine's settings.
                        if (DateTime.TryParse(attribute.Value, out var birthTime))
                        {
                            BirthTime = LimitRange(birthTime);
                        }
                        break;

                    case "END_DATE":
                        if (DateTime.TryParse(attribute.Value, out var expiryTime))
                        {
                            ExpiryTime = LimitRange(expiryTime);
                        }
                        break;
                    
                    case "TRIAL_DURATION_DAYS":
                        if (int.TryParse(attribute.Value, out var trialDays))
                        {
                            TrialDays = trialDays;
                        }
                        break;

                    case "IS_TRIAL":
                        // The comparison ignores case, so "true" and "True" both count as true,
                        // and any other text counts as false.
                        IsTrial = attribute.Value.ToUpper() == "TRUE";
                        break;

                    case "FLOATING_USER_LIMIT":
                        if (long.TryParse(attribute.Value, out var quantity))
                        {
                            Quantity = quantity;
                        }
                        break;
                    
                    case "LICENSE_TYPE":
                        if (int.TryParse(attribute.Value, out var licenseType))
                        {
                            // The cast does not check the value, so an integer with no named
                            // ELicenseType member is stored as it is. The same applies to
                            // DEPLOYMENT_TYPE below.
                            LicenseType = (ELicenseType) licenseType;
                        }
                        break;

                    case "VENDOR_PUBLIC_INFO":
                        LicenseID = attribute.Value;
                        break;

                    case "VENDOR_PRIVATE_INFO":
                        // Unlike the start and end dates, the maintenance term is not passed
                        // through LimitRange.
                        if (DateTime.TryParse(attribute.Value, out var maintenanceTerm))
                        {
                            MaintenanceTerm = maintenanceTerm;
                        }
                        break;
                    
                    case "DEPLOYMENT_TYPE":
                        if (int.TryParse(attribute.Value, out var deploymentType))
                        {
                            DeploymentType = (DeploymentType) deploymentType;
                        }
                        break;
                }
            }
        }

        public FeatureWrapper(FeatureWrapper src)
        {
            FeatureName = src.FeatureName;
            FeatureVersion = src.FeatureVersion;
            FeatureState = src.FeatureState;
            DeploymentType = src.DeploymentType;
            LicenseType = src.LicenseType;
            Quantity = src.Quantity;
            BirthTime = src.BirthTime;
            ExpiryTime = src.ExpiryTime;
            IsTrial = src.IsTrial;
            TrialDays = src.TrialDays;
            LicenseID = src.LicenseID;
            MaintenanceTerm = src.MaintenanceTerm;
        }

        /// <summary>
        /// Clamps a date to sentinel values. Dates at or before the lower bound become
        /// DateTime.MinValue, and dates at or after the upper bound become DateTime.MaxValue. A
        /// date exactly on either bound is clamped too, and dates strictly between the bounds pass
        /// through unchanged.
        /// </summary>
        private DateTime LimitRange(DateTime dateTime)
        {
            var minDateTime = DateTime.Parse("1960-01-01 00:00");
            var maxDateTime = DateTime.Parse("2500-12-31 00:00");
            if (dateTime <= minDateTime)
            {
                return DateTime.MinValue;
            }

            if (dateTime >= maxDateTime)
            {
                return DateTime.MaxValue;
            }

            return dateTime;
        }

        /// <summary>
        /// The match is exact and case-sensitive; null or any other string yields NotSet.
        /// </summary>
        private EFeatureState GetFeatureState(string stateString)
        {
            if (stateString == "EXCLUDED")
            {
                return EFeatureState.Excluded;
            }
            else if (stateString == "INCLUDED")
            {
                return EFeatureState.Included;
            }
            else
            {
                return EFeatureState.NotSet;
            }
        }
    }
}
