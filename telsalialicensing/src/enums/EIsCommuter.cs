using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value signifies if the license is a commuter license.
    /// </summary>
    public enum EIsCommuter
    {
        /// <summary>
        /// IC_DENY
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        IC_DENY = 0,

        /// <summary>
        /// IC_ALLOW
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        IC_ALLOW = 1,

        /// <summary>
        /// IC_STANDALONE
        /// </summary>
        [XmlEnum(Name = "2")]
        // ReSharper disable once InconsistentNaming
        IC_STANDALONE = 2
    }
}
