using telsalia.licensing.enums;
using telsalia.licensing.gs.licensing.extensions;
using System;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    /// <summary>
    /// The feature element of a feature or license query reply. An unversioned feature has an
    /// empty FeatureVersion.
    /// </summary>
    [XmlRoot("feature")]
    public class FeatureInfo
    {
        [XmlElement("featureName")]
        public string FeatureName { get; set; } = string.Empty;

        [XmlElement("featureVersion")]
        public string FeatureVersion { get; set; } = string.Empty;

        [XmlElement("licenseHash")]
        public string LicenseHash { get; set; } = string.Empty;

        [XmlElement("licType")]
        public ELicType LicType { get; set; } = ELicType.LT_NORMAL;

        [XmlElement("isStandalone")]
        public EIsStandalone IsStandalone { get; set; } = EIsStandalone.IS_NETWORK_LICENSE;

        [XmlElement("licSource")]
        public ELicSource LicSource { get; set; } = ELicSource.LS_NOT_CLOUD_LEASE;

        /// <summary>
        /// Total number of licenses of the feature.
        /// </summary>
        [XmlElement("numLicenses")]
        public long NumLicenses { get; set; }

        /// <summary>
        /// Number of licenses currently checked out.
        /// </summary>
        [XmlElement("numLicensesInUse")]
        public long NumLicensesInUse { get; set; }

        /// <summary>
        /// Serialized as Unix seconds. A negative value maps back to MinValue, meaning no start.
        /// </summary>
        [XmlElement("birthTime")]
        public long BirthTimeLong
        {
            get { return BirthTime.ToLicensingLong(); }
            set { BirthTime = value.ToLicensingDateTime(DateTime.MinValue); }
        }

        [XmlIgnore]
        public DateTime BirthTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// -1 maps to MaxValue, meaning no expiry.
        /// </summary>
        [XmlElement("deathTime")]
        public long ExpiryTimeLong
        {
            get { return ExpiryTime.ToLicensingLong(); }
            set { ExpiryTime = value.ToLicensingDateTime(DateTime.MaxValue); }
        }

        [XmlIgnore]
        public DateTime ExpiryTime { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// The end of offline use of a cloud lease. -1 maps to MaxValue, meaning no end.
        /// </summary>
        [XmlElement("offlineExpiryTime")]
        public long OfflineExpiryTimeLong
        {
            get { return OfflineExpiryTime.ToLicensingLong(); }
            set { OfflineExpiryTime = value.ToLicensingDateTime(DateTime.MaxValue); }
        }

        [XmlIgnore]
        public DateTime OfflineExpiryTime { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// Trial length in days; 0 means no trial limit.
        /// </summary>
        [XmlElement("trialDays")]
        public long TrialDays { get; set; }

        [XmlElement("trialDaysLeft")]
        public long TrialDaysLeft { get; set; }

        [XmlElement("trialCurrentStatus")]
        public ETrialCurrentStatus TrialCurrentStatus { get; set; } = ETrialCurrentStatus.TCS_NOT_YET_BEGUN;
    }
}
