using System.Xml.Serialization;

namespace telsalia.licgen.gs.licgen.enums
{
    public enum ELicSource
    {
        /* Denotes whether cloud or on-premises license lease  */
        [XmlEnum("0")]
        LS_NOT_CLOUD_LEASE = 0,
        /// <summary>
        /// XML text "1" marks a cloud lease; "0" marks a license that is not a cloud lease.
        /// </summary>
        [XmlEnum("1")]
        LS_CLOUD_LEASE = 1,
    }
}
