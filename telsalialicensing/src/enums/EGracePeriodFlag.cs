using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value can be used to determine if a grace period is allowed for the license.
    /// </summary>
    public enum EGracePeriodFlag
    {
        /// <summary>
        /// GPF_DENY
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        GPF_DENY = 0,

        /// <summary>
        /// GPF_ALLOW
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        GPF_ALLOW = 1
    }
}
