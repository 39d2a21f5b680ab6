/*
 * Wraps a single node element. ServerLockingInfo uses it for both its primary and secondary lock
 * entries.
 */
using System.Xml.Serialization;

namespace telsalia.licgen.xml
{
    public class LockInfo
    {
        [XmlElement("node")]
        public Node Node { get; set; }
    }
}
