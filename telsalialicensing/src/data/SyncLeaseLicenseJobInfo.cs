using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    /// <summary>
    /// The latest sync or lease job. StatusCode -2 means the node is not registered yet, -1
    /// pending, 0 done; 1 is done for a sync and still pending for a resume.
    /// </summary>
    [XmlRoot("syncLeaseLicenseJob")]
    public class SyncLeaseLicenseJobInfo
    {
        [XmlElement("statusCode")]
        public int StatusCode { get; set; }

        /// <summary>
        /// Reads the job from a whole sentinelInfo reply, as the runtime returns it. Null when the
        /// reply holds no job.
        /// </summary>
        public static SyncLeaseLicenseJobInfo Parse(string xml)
        {
            return GetSyncLeaseLicenseJobInfoResult.Parse(xml).SyncLeaseLicenseJobInfo;
        }
    }
}
