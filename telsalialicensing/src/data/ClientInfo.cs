/*
 * Maps the client element of a client info reply onto ClientInfo with XmlSerializer, and pairs it
 * with an optional status element in GetClientInfoResult, whose Parse turns the raw reply text
 * into objects. Most fields stay as the strings that were sent; only the start and end times are
 * converted, through Unix-second properties that set DateTime properties via the extension
 * methods. LicensingManager.GetClientInfo treats a present status as failure.
 */
using telsalia.licensing.gs.licensing.extensions;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    [XmlRoot("client")]
    public class ClientInfo
    {
        [XmlElement("userName")]
        public string UserName { get; set; } = string.Empty;

        [XmlElement("hostId")]
        public string HostId { get; set; } = string.Empty;

        [XmlElement("keyId")]
        public string KeyId { get; set; } = string.Empty;

        [XmlElement("numUnits")]
        public string NumUnits { get; set; } = string.Empty;

        /// <summary>
        /// Serialized form of StartTime in Unix seconds. A negative value, such as -1, gives
        /// DateTime.MinValue, and writing MinValue or MaxValue back produces -1.
        /// </summary>
        [XmlElement("startTime")]
        public long StartTimeLong
        {
            get { return StartTime.ToLicensingLong(); }
            set { StartTime = value.ToLicensingDateTime(DateTime.MinValue); }
        }

        /// <summary>
        /// Not serialized itself; it reaches the XML only through StartTimeLong.
        /// </summary>
        [XmlIgnore]
        public DateTime StartTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Same conversion as StartTimeLong, except that a negative value gives DateTime.MaxValue.
        /// </summary>
        [XmlElement("endTime")]
        public long EndTimeLong
        {
            get { return EndTime.ToLicensingLong(); }
            set { EndTime = value.ToLicensingDateTime(DateTime.MaxValue); }
        }

        [XmlIgnore]
        public DateTime EndTime { get; set; } = DateTime.MaxValue;

        [XmlElement("isSharing")]
        public string IsSharing { get; set; } = string.Empty;

        [XmlElement("sharedClientCount")]
        public string SharedClientCount { get; set; } = string.Empty;

        [XmlElement("hostName")]
        public string HostName { get; set; } = string.Empty;

        [XmlElement("xDisplayName")]
        public string XDisplayName { get; set; } = string.Empty;

        [XmlElement("sharedIdName")]
        public string SharedIdName { get; set; } = string.Empty;

        [XmlElement("vendorDefinedSharingId")]
        public string VendorDefinedSharingId { get; set; } = string.Empty;

        [XmlElement("isHolding")]
        public string IsHolding { get; set; } = string.Empty;

        [XmlElement("holdTime")]
        public string HoldTime { get; set; } = string.Empty;

        [XmlElement("isCommuted")]
        public string IsCommuted { get; set; } = string.Empty;

        [XmlElement("group")]
        public string Group { get; set; } = string.Empty;

        [XmlElement("totalTeamTokensResv")]
        public string TotalTeamTokensResv { get; set; } = string.Empty;

        [XmlElement("reservedTeamTokensInUse")]
        public string ReservedTeamTokensInUse { get; set; } = string.Empty;

        [XmlElement("unreservedTeamTokensInUse")]
        public string UnreservedTeamTokensInUse { get; set; } = string.Empty;

        [XmlElement("clientVendorUsageData")]
        public string ClientVendorUsageData { get; set; } = string.Empty;

        [XmlElement("vendorUsageData")]
        public string VendorUsageData { get; set; } = string.Empty;

        /// <summary>
        /// Deserializes a document whose root is the client element; any other root makes
        /// XmlSerializer throw InvalidOperationException. With CheckCharacters off, the reader does
        /// not reject characters outside the XML character range.
        /// </summary>
        public static ClientInfo Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(ClientInfo));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            // The string is encoded to UTF-8 and read back through a StreamReader, so the XML
            // reader gets the text as decoded by that reader rather than by the encoding named in
            // the declaration.
            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as ClientInfo;
            }
        }

        public ClientInfo()
        {
        }

        /// <summary>
        /// Copies every serialized field, taking the times through the DateTime properties; string
        /// references are shared with the source.
        /// </summary>
        public ClientInfo(ClientInfo src)
        {
            this.UserName = src.UserName;
            this.HostId = src.HostId;
            this.KeyId = src.KeyId;
            this.NumUnits = src.NumUnits;
            this.StartTime = src.StartTime;
            this.EndTime = src.EndTime;
            this.IsSharing = src.IsSharing;
            this.SharedClientCount = src.SharedClientCount;
            this.HostName = src.HostName;
            this.XDisplayName = src.XDisplayName;
            this.SharedIdName = src.SharedIdName;
            this.VendorDefinedSharingId = src.VendorDefinedSharingId;
            this.IsHolding = src.IsHolding;
            this.HoldTime = src.HoldTime;
            this.IsCommuted = src.IsCommuted;
            this.Group = src.Group;
            this.TotalTeamTokensResv = src.TotalTeamTokensResv;
            this.ReservedTeamTokensInUse = src.ReservedTeamTokensInUse;
            this.UnreservedTeamTokensInUse = src.UnreservedTeamTokensInUse;
            this.ClientVendorUsageData = src.ClientVendorUsageData;
            this.VendorUsageData = src.VendorUsageData;
        }
    }

    /// <summary>
    /// Wrapper for the root reply element of a client query. Either property is null when its
    /// element is absent.
    /// </summary>
    [XmlRoot("sentinelInfo")]
    public class GetClientInfoResult
    {
        /// <summary>
        /// Same reader setup as ClientInfo.Parse, but the document's root must be the reply
        /// element.
        /// </summary>
        public static GetClientInfoResult Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(GetClientInfoResult));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as GetClientInfoResult;
            }
        }

        [XmlElement("client")]
        public ClientInfo ClientInfo { get; set; }

        [XmlElement("status")]
        public StatusInfo StatusInfo { get; set; }
    }
}
