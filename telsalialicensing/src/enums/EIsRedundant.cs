using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value signifies if the license is a redundant license.
    /// </summary>
    public enum EIsRedundant
    {
        /// <summary>
        /// IR_NON_REDUNDANT
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        IR_NON_REDUNDANT = 0,

        /// <summary>
        /// IR_REDUNDANT
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        IR_REDUNDANT = 1
    }
}
