/*
 * Maps serverLockingInfo to a primary and a secondary LockInfo. Element names must match exactly,
 * including lockInfoSecondry.
 */
using System.Xml.Serialization;

namespace telsalia.licgen.xml
{
    [XmlRoot("serverLockingInfo")]
    public class ServerLockingInfo
    {
        [XmlElement("lockInfoPrimary")]
        public LockInfo LockInfoPrimary { get; set; }
        
        [XmlElement("lockInfoSecondry")]
        public LockInfo LockInfoSecondry { get; set; }
    }
}
