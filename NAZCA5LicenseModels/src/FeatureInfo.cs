namespace NAZCA5.License.Models
{
    /// <summary>
    /// A feature of a configured product.
    /// </summary>
    public class FeatureInfo
    {
        /// <summary>
        /// Version of a feature without a version limit (with maintenance).
        /// </summary>
        public const string DefaultFeatureVersion = "";

        /// <summary>
        /// Feature name on the license manager
        /// </summary>
        public string FeatureID { get; set; } = string.Empty;

        /// <summary>
        /// Display name
        /// </summary>
        public string FeatureName { get; set; } = string.Empty;

        /// <summary>
        /// License Pattern
        /// </summary>
        public string LicensePattern { get; set; } = string.Empty;
    }
}
