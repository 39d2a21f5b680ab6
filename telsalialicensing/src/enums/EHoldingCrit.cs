using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value provides the holding criterion for the license to be used with either with the application or license code.
    /// </summary>
    public enum EHoldingCrit
    {
        /// <summary>
        /// HC_NO_HOLD
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        HC_NO_HOLD = 0,

        /// <summary>
        /// HC_APPLICATION
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        HC_APPLICATION = 1,

        /// <summary>
        /// HC_LICENSECODE
        /// </summary>
        [XmlEnum(Name = "2")]
        // ReSharper disable once InconsistentNaming
        HC_LICENSECODE = 2
    }
}
