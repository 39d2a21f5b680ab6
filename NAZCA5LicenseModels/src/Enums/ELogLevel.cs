namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// Log level of the SCP service.
    /// </summary>
    public enum ELogLevel
    {
        Error = 0,
        Debug = 1,
    }
}
