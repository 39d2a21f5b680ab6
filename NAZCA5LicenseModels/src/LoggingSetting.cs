using NAZCA5.License.Models.Enums;

namespace NAZCA5.License.Models
{
    /// <summary>
    /// Logging of the SCP service.
    /// </summary>
    public class LoggingSetting
    {
        /// <summary>
        /// Logging
        /// </summary>
        public ELogging Logging { get; set; } = ELogging.OFF;

        /// <summary>
        /// Log Level
        /// </summary>
        public ELogLevel LogLevel { get; set; } = ELogLevel.Error;

        /// <summary>
        /// Clone
        /// </summary>
        public LoggingSetting Clone() => (LoggingSetting)MemberwiseClone();

        /// <summary>
        /// Copies the values of src into this setting.
        /// </summary>
        public void Set(LoggingSetting src)
        {
            Logging = src.Logging;
            LogLevel = src.LogLevel;
        }
    }
}
