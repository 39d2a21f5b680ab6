using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    /// <summary>
    /// The server element of a server info reply: the license manager's host and version.
    /// </summary>
    [XmlRoot("server")]
    public class ServerInfo
    {
        [XmlElement("hostName")]
        public string HostName { get; set; } = string.Empty;

        [XmlElement("version")]
        public string Version { get; set; } = string.Empty;
    }
}
