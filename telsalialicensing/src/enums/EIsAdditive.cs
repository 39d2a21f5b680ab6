using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value describes whether the license is exclusive or additive or can be aggregated.
    /// </summary>
    public enum EIsAdditive
    {
        /// <summary>
        /// IA_ADDITIVE_LICENSE
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        IA_ADDITIVE_LICENSE = 0,

        /// <summary>
        /// IA_EXCLUSIVE_LICENSE
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        IA_EXCLUSIVE_LICENSE = 1,

        /// <summary>
        /// IA_AGGREGATE_LICENSE
        /// </summary>
        [XmlEnum(Name = "2")]
        // ReSharper disable once InconsistentNaming
        IA_AGGREGATE_LICENSE = 2
    }
}
