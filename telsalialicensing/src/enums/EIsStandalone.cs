using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value is used to confirm if the license is a network, standalone or repository license.
    /// </summary>
    public enum EIsStandalone
    {
        /// <summary>
        /// IS_NETWORK_LICENSE
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        IS_NETWORK_LICENSE = 0,

        /// <summary>
        /// IS_STANDALONE_LICENSE
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        IS_STANDALONE_LICENSE = 1,

        /// <summary>
        /// IS_REPOSITORY_LICENSE
        /// </summary>
        [XmlEnum(Name = "2")]
        // ReSharper disable once InconsistentNaming
        IS_REPOSITORY_LICENSE = 2
    }
}
