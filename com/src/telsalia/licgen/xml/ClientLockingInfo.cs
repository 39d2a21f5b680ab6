/*
 * Maps the clientLockingInfo element of a feature to its single node child.
 */
using System.Xml.Serialization;

namespace telsalia.licgen.xml
{
    [XmlRoot("clientLockingInfo")]
    public class ClientLockingInfo
    {
        [XmlElement("node")]
        public Node Node { get; set; }
    }
}
