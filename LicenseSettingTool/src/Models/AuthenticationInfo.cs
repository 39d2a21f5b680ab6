/*
 * Holds one product's authentication settings as a mutable record: product identity, enable and
 * check flags, a config path and an AuthenticationConfig that starts as a fresh instance, so it is
 * never null.
 */
#nullable enable

using NAZCA5.License.Models;

namespace LicenseSettingTool.Models
{
    public class AuthenticationInfo
    {
        public string ProductID { get; set; } = string.Empty;
        public string ProductName { get; set; } = string.Empty;
        public bool IsEnabled { get; set; }
        public bool IsChecked { get; set; }
        public bool IsFloatingSettingEnabled { get; set; } = true;
        public string ConfigPath { get; set; } = string.Empty;
        public AuthenticationConfig AuthenticationConfig { get; set; } = new AuthenticationConfig();

        public AuthenticationInfo()
        { }

        /// <summary>
        /// Copies only the ID, name and floating flag from the product; IsEnabled, IsChecked and
        /// ConfigPath keep their defaults.
        /// </summary>
        public AuthenticationInfo(ProductInfo productInfo)
        {
            ProductID = productInfo.ProductID;
            ProductName = productInfo.ProductName;
            IsFloatingSettingEnabled = productInfo.IsFloatingSettingEnabled;
        }
    }
}
