using NAZCA5.License.Models.Enums;

using System;
using System.Collections.Generic;

using telsalia.licensing.enums;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// State of one license of a feature, from a license file line, an entitlement, or the
    /// license manager.
    /// </summary>
    public class LicenseStateInfo
    {
        #region Properties

        /// <summary>
        /// License string (the line of the license file)
        /// </summary>
        public string LicenseString { get; set; } = string.Empty;

        /// <summary>
        /// Feature ID (a trial license's carries the "Trial-" prefix)
        /// </summary>
        public string FeatureID { get; set; } = string.Empty;

        /// <summary>
        /// Feature Name
        /// </summary>
        public string FeatureName { get; set; } = string.Empty;

        /// <summary>
        /// Feature Version
        /// </summary>
        public string FeatureVersion { get; set; } = string.Empty;

        /// <summary>
        /// License Pattern
        /// </summary>
        public string LicensePattern { get; set; } = string.Empty;

        /// <summary>
        /// Maintenance Term
        /// </summary>
        public DateTime MaintenanceTerm { get; set; }

        /// <summary>
        /// Activation Flag
        /// </summary>
        public EActivationFlag ActivationFlag { get; set; }

        /// <summary>
        /// License Manager State
        /// </summary>
        public ELicenseManagerState LicenseManagerState { get; set; }

        /// <summary>
        /// Number of licenses
        /// </summary>
        public long Quantity { get; set; }

        /// <summary>
        /// Number of licenses in use
        /// </summary>
        public long UsedQuantity { get; private set; }

        /// <summary>
        /// Birth Time
        /// </summary>
        public DateTime BirthTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Expiry Time (MaxValue: no expiry)
        /// </summary>
        public DateTime ExpiryTime { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// End of offline use of a cloud lease (MaxValue: no end)
        /// </summary>
        public DateTime OfflineExpiryTime { get; private set; } = DateTime.MaxValue;

        /// <summary>
        /// Is Trial
        /// </summary>
        public bool IsTrial { get; set; }

        /// <summary>
        /// Trial Days
        /// </summary>
        public long TrialDays { get; set; }

        /// <summary>
        /// Trial days left
        /// </summary>
        public long TrialDaysLeft { get; private set; }

        /// <summary>
        /// Trial Current Status
        /// </summary>
        public ETrialCurrentStatus TrialCurrentStatus { get; private set; } = ETrialCurrentStatus.TCS_NOT_YET_BEGUN;

        /// <summary>
        /// Is a network (floating) license
        /// </summary>
        public bool IsFloating { get; private set; }

        /// <summary>
        /// Lock code the license is locked to
        /// </summary>
        public string LockCode { get; private set; } = string.Empty;

        /// <summary>
        /// Is a cloud lease
        /// </summary>
        public bool IsCloudLease { get; private set; }

        /// <summary>
        /// Entitlement ID
        /// </summary>
        public string EntitlementID { get; set; } = string.Empty;

        /// <summary>
        /// License ID
        /// </summary>
        public string LicenseID { get; set; } = string.Empty;

        /// <summary>
        /// Purchase form (offer type)
        /// </summary>
        public string Purchaseform { get; set; } = string.Empty;

        /// <summary>
        /// Clients using the license
        /// </summary>
        public List<ClientInfo> ClientInfoList { get; } = [];

        /// <summary>
        /// License State, from the quantity, the times and the trial status
        /// </summary>
        public ELicenseState LicenseState
        {
            get
            {
                var now = DateTime.Now;
                if (Quantity <= 0)
                {
                    return ELicenseState.Invalid;
                }
                if (now < BirthTime)
                {
                    return ELicenseState.Before;
                }
                if (ExpiryTime < now || (IsTrial && TrialCurrentStatus == ETrialCurrentStatus.TCS_EXHAUSTED))
                {
                    return ELicenseState.Expired;
                }
                return ELicenseState.Activated;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// From a parsed license string
        /// </summary>
        public LicenseStateInfo(telsalia.licgen.xml.License license)
        {
            var feature = license.Feature;
            FeatureID = feature.FeatureName;
            FeatureVersion = feature.FeatureVersion ?? string.Empty;
            IsTrial = feature.LicType == (int)ELicType.LT_TRIAL;
            IsFloating = feature.IsStandalone == (int)EIsStandalone.IS_NETWORK_LICENSE;
            // A network license is locked to the license manager's machine, a standalone one to
            // the client's.
            LockCode = (IsFloating ? feature.ServerLockingInfo?.LockInfoPrimary?.Node?.LockInfo : feature.ClientLockingInfo?.Node?.LockInfo) ?? string.Empty;
            Quantity = feature.NumLicenses;
            BirthTime = feature.BirthTime;
            // "No Check" (MinValue) means no expiry.
            ExpiryTime = feature.DeathTime == DateTime.MinValue ? DateTime.MaxValue : feature.DeathTime;
            TrialDays = feature.TrialDays;
            EntitlementID = feature.EID ?? string.Empty;
            IsCloudLease = feature.LicSource == telsalia.licgen.gs.licgen.enums.ELicSource.LS_CLOUD_LEASE;
        }

        /// <summary>
        /// From a configured feature
        /// </summary>
        public LicenseStateInfo(FeatureInfo featureInfo)
        {
            FeatureID = featureInfo.FeatureID;
            FeatureName = featureInfo.FeatureName;
            LicensePattern = featureInfo.LicensePattern;
        }

        /// <summary>
        /// From a configured feature and the license manager's feature information
        /// </summary>
        public LicenseStateInfo(FeatureInfo featureInfo, telsalia.licensing.data.FeatureInfo rmsFeatureInfo)
            : this(featureInfo)
        {
            Set(rmsFeatureInfo);
        }

        #endregion

        /// <summary>
        /// Takes the license manager's feature information.
        /// </summary>
        public void Set(telsalia.licensing.data.FeatureInfo rmsFeatureInfo)
        {
            FeatureVersion = rmsFeatureInfo.FeatureVersion;
            IsTrial = rmsFeatureInfo.LicType == ELicType.LT_TRIAL;
            IsFloating = rmsFeatureInfo.IsStandalone == EIsStandalone.IS_NETWORK_LICENSE;
            Quantity = rmsFeatureInfo.NumLicenses;
            UsedQuantity = rmsFeatureInfo.NumLicensesInUse;
            BirthTime = rmsFeatureInfo.BirthTime;
            ExpiryTime = rmsFeatureInfo.ExpiryTime;
            OfflineExpiryTime = rmsFeatureInfo.OfflineExpiryTime;
            TrialDays = rmsFeatureInfo.TrialDays;
            TrialDaysLeft = rmsFeatureInfo.TrialDaysLeft;
            TrialCurrentStatus = rmsFeatureInfo.TrialCurrentStatus;
            IsCloudLease = rmsFeatureInfo.LicSource == telsalia.licensing.enums.ELicSource.LS_CLOUD_LEASE;
        }
    }
}
