using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This enumeration value describes the usage mode. 
    /// </summary>
    public enum EIsNodeLocked
    {
        /// <summary>
        /// INL_CLIENT_SERVER_LOCKED
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        INL_CLIENT_SERVER_LOCKED = 0,

        /// <summary>
        /// INL_SERVER_LOCKED
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        INL_SERVER_LOCKED = 1,

        /// <summary>
        /// INL_UNLOCKED
        /// </summary>
        [XmlEnum(Name = "2")]
        // ReSharper disable once InconsistentNaming
        INL_UNLOCKED = 2,

        /// <summary>
        /// INL_CLIENT_LOCKED
        /// </summary>
        [XmlEnum(Name = "3")]
        // ReSharper disable once InconsistentNaming
        INL_CLIENT_LOCKED = 3
    }
}
