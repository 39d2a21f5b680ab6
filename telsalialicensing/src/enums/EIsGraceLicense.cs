using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value can be used to determine the license is for the local system or a network license.
    /// </summary>
    public enum EIsGraceLicense
    {
        /// <summary>
        /// IGL_ON_LOCAL_SYSTEM
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        IGL_ON_LOCAL_SYSTEM = 0,

        /// <summary>
        /// IGL_NETWORK_LICENSE
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        IGL_NETWORK_LICENSE = 1
    }
}
