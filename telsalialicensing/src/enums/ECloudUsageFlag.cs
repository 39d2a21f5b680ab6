using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// This value signifies whether the cloud usage of the license is being generated or not.
    /// </summary>
    public enum ECloudUsageFlag
    {
        /// <summary>
        /// CUF_NOT_GENERATED
        /// </summary>
        [XmlEnum(Name = "0")]
        // ReSharper disable once InconsistentNaming
        CUF_NOT_GENERATED = 0,

        /// <summary>
        /// CUF_BEING_GENERATED
        /// </summary>
        [XmlEnum(Name = "1")]
        // ReSharper disable once InconsistentNaming
        CUF_BEING_GENERATED = 1
    }
}
