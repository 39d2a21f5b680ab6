using NAZCA5.License.Models.Enums;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// Proxy used for the entitlement and activation servers.
    /// </summary>
    public class ProxySetting
    {
        /// <summary>
        /// Proxy Mode
        /// </summary>
        public EProxyMode ProxyMode { get; set; } = EProxyMode.OFF;

        /// <summary>
        /// Proxy Host
        /// </summary>
        public string ProxyHost { get; set; } = string.Empty;

        /// <summary>
        /// Proxy Port
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// Proxy User
        /// </summary>
        public string ProxyUser { get; set; } = string.Empty;

        /// <summary>
        /// Proxy Password
        /// </summary>
        public string ProxyPassword { get; set; } = string.Empty;

        /// <summary>
        /// Proxy auto-config script (AUTO mode)
        /// </summary>
        public string ProxyPAC { get; set; } = string.Empty;

        /// <summary>
        /// Clone
        /// </summary>
        public ProxySetting Clone() => (ProxySetting)MemberwiseClone();
    }
}
