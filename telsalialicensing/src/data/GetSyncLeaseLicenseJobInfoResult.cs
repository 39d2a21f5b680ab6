/*
 * Deserializes the latest sync job reply into its job element and an optional status element. The
 * manager's polling loops throw when StatusInfo is present and otherwise read the job's StatusCode
 * to decide whether to keep waiting. Parse uses the same UTF-8 reader setup, with character
 * checking off, as the other result types.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    [XmlRoot("sentinelInfo")]
    public class GetSyncLeaseLicenseJobInfoResult
    {
        public static GetSyncLeaseLicenseJobInfoResult Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(GetSyncLeaseLicenseJobInfoResult));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as GetSyncLeaseLicenseJobInfoResult;
            }
        }

        [XmlElement("syncLeaseLicenseJob")]
        public SyncLeaseLicenseJobInfo SyncLeaseLicenseJobInfo { get; set; }

        [XmlElement("status")]
        public StatusInfo StatusInfo { get; set; }
    }
}
