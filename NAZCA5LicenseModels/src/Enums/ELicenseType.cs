namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// License type. Written by name into the authentication config file, and cast from the
    /// entitlement attribute LICENSE_TYPE by number.
    /// </summary>
    public enum ELicenseType
    {
        NotSet = 0,
        Original = 1,
        Subscription = 2,
        Perpetual = 3,
        ServerBased = 4,
        Standalone = 5,
        Floating = 6,
        Commuter = 7,
        Dongle = 8,
        Loggable = 9,
    }
}
