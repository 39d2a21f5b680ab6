using System;
using System.Collections.Generic;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// A configured product. InstallLocation is relative to the tool's folder.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Product ID (the product name)
        /// </summary>
        public string ProductID => ProductName;

        /// <summary>
        /// Product Name
        /// </summary>
        public string ProductName { get; set; } = string.Empty;

        /// <summary>
        /// The tool's folder, the base of InstallLocation
        /// </summary>
        public string InstallDirectory => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Install Location, e.g. ..\CAD
        /// </summary>
        public string InstallLocation { get; set; } = string.Empty;

        /// <summary>
        /// Window class name of the running product
        /// </summary>
        public string WindowClassName { get; set; } = string.Empty;

        /// <summary>
        /// Whether the product may use a floating license
        /// </summary>
        public bool IsFloatingSettingEnabled { get; set; } = true;

        /// <summary>
        /// Features
        /// </summary>
        public List<FeatureInfo> Features { get; set; } = [];
    }
}
