namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// Proxy use. Custom and AutoDetect are the entitlement client's names for USE and AUTO.
    /// </summary>
    public enum EProxyMode
    {
        OFF = 0,
        USE = 1,
        Custom = USE,
        AUTO = 2,
        AutoDetect = AUTO,
    }
}
