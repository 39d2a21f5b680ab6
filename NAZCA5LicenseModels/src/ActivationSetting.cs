using gs.util;
using System.Linq;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// Settings written into the SCP configuration at cloud activation.
    /// </summary>
    public class ActivationSetting
    {
        /// <summary>
        /// Longest fingerprint friendly name accepted.
        /// </summary>
        private const int FingerprintFriendlyNameMaxLength = 64;

        /// <summary>
        /// Name that identifies this machine's fingerprint on the activation server
        /// </summary>
        public string FingerprintFriendlyName { get; set; } = string.Empty;

        /// <summary>
        /// FingerprintFriendlyName as XML text
        /// </summary>
        public XmlString FingerprintFriendlyNameXml => (XmlString)FingerprintFriendlyName;

        /// <summary>
        /// Logging Setting
        /// </summary>
        public LoggingSetting LoggingSetting { get; set; } = new LoggingSetting();

        /// <summary>
        /// Clone
        /// </summary>
        public ActivationSetting Clone()
        {
            var clone = (ActivationSetting)MemberwiseClone();
            clone.LoggingSetting = LoggingSetting.Clone();
            return clone;
        }

        /// <summary>
        /// Checks FingerprintFriendlyName. 0 means valid; otherwise the sum of 1 (empty),
        /// 2 (longer than 64 characters) and 4 (contains a control character).
        /// </summary>
        public int ErrorCheckFingerprintFriendlyName()
        {
            int error = 0;
            if (string.IsNullOrWhiteSpace(FingerprintFriendlyName))
            {
                error |= 1;
            }
            if (FingerprintFriendlyName.Length > FingerprintFriendlyNameMaxLength)
            {
                error |= 2;
            }
            if (FingerprintFriendlyName.Any(char.IsControl))
            {
                error |= 4;
            }
            return error;
        }
    }
}
