namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// Log file output of the SCP service.
    /// </summary>
    public enum ELogging
    {
        OFF = 0,
        ON = 1,
    }
}
