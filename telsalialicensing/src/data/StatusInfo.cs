using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    /// <summary>
    /// The status element of a query reply. Its presence means the query failed, and callers turn
    /// it into a LicensingException.
    /// </summary>
    [XmlRoot("status")]
    public class StatusInfo
    {
        [XmlElement("statusCode")]
        public int StatusCode { get; set; }

        [XmlElement("statusMessage")]
        public string StatusMessage { get; set; } = string.Empty;
    }
}
