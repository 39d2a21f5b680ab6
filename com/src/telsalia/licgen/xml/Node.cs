/*
 * Maps one node element's locking criteria, lock info and license count, all kept as raw strings
 * with no parsing or validation.
 */
using System.Xml.Serialization;

namespace telsalia.licgen.xml
{
    [XmlRoot("node")]
    public class Node
    {
        [XmlElement("lockingCrit")]
        public string LockingCrit { get; set; }
        
        [XmlElement("lockInfo")]
        public string LockInfo { get; set; }
        
        [XmlElement("numLicenses")]
        public string NumLicenses { get; set; }
    }
}
