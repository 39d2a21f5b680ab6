using NAZCA5.License.Models.Enums;

using System.Collections.Generic;
using System.Linq;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// A product with its licenses and the result of their activation.
    /// </summary>
    public class ProductLicenseInfo : NotificationObject
    {
        private EActivationResult _activationResult = EActivationResult.NotSet;

        /// <summary>
        /// Product ID
        /// </summary>
        public string ProductID { get; }

        /// <summary>
        /// Product Name
        /// </summary>
        public string ProductName { get; }

        /// <summary>
        /// Install Directory
        /// </summary>
        public string InstallDirectory { get; }

        /// <summary>
        /// Install Location
        /// </summary>
        public string InstallLocation { get; }

        /// <summary>
        /// Customer ID
        /// </summary>
        public string CustomerID { get; set; } = string.Empty;

        /// <summary>
        /// Package ID (product key)
        /// </summary>
        public string PackageID { get; set; } = string.Empty;

        /// <summary>
        /// Licenses of the product
        /// </summary>
        public List<LicenseStateInfo> LicenseStateInfoList { get; set; } = [];

        /// <summary>
        /// Activation Result
        /// </summary>
        public EActivationResult ActivationResult
        {
            get
            {
                return _activationResult;
            }
            set
            {
                _activationResult = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Entitlement ID, the first one among the licenses
        /// </summary>
        public string EntitlementID => LicenseStateInfoList.Select(l => l.EntitlementID).FirstOrDefault(id => !string.IsNullOrEmpty(id)) ?? string.Empty;

        /// <summary>
        /// Activated when any license is; otherwise the state of the first license
        /// </summary>
        public ELicenseState LicenseState => LicenseStateInfoList.Any(l => l.LicenseState == ELicenseState.Activated)
            ? ELicenseState.Activated
            : LicenseStateInfoList.Select(l => l.LicenseState).FirstOrDefault();

        /// <summary>
        /// ProductLicenseInfo
        /// </summary>
        public ProductLicenseInfo(ProductInfo productInfo)
        {
            ProductID = productInfo.ProductID;
            ProductName = productInfo.ProductName;
            InstallDirectory = productInfo.InstallDirectory;
            InstallLocation = productInfo.InstallLocation;
        }
    }
}
