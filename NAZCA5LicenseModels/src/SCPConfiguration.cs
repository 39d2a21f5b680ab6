using gs.util;

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// Configuration file of the SCP (cloud activation) service.
    /// </summary>
    [XmlRoot("SCPConfiguration")]
    public class SCPConfiguration
    {
        /// <summary>
        /// Activation server address, https://{host}/YPServer/
        /// </summary>
        public XmlString? YPSaddress { get; set; }

        /// <summary>
        /// Fingerprint Friendly Name
        /// </summary>
        public XmlString? FingerprintFriendlyName { get; set; }

        /// <summary>
        /// Proxy Settings
        /// </summary>
        public ProxySetting? ProxySettings { get; set; }

        /// <summary>
        /// Logging Settings
        /// </summary>
        public LoggingSetting LoggingSettings { get; set; } = new LoggingSetting();

        /// <summary>
        /// Customers and their product keys
        /// </summary>
        public List<Customer> CustomerList { get; set; } = [];

        /// <summary>
        /// Load
        /// </summary>
        public static SCPConfiguration Load(string path)
        {
            using (StreamReader sr = new(path, Encoding.UTF8))
            {
                return (SCPConfiguration)new XmlSerializer(typeof(SCPConfiguration)).Deserialize(sr);
            }
        }

        /// <summary>
        /// Save (overwrites the file)
        /// </summary>
        public void Save(string path)
        {
            using (StreamWriter sw = new(path, false, Encoding.UTF8))
            {
                new XmlSerializer(typeof(SCPConfiguration)).Serialize(sw, this);
            }
        }
    }
}
