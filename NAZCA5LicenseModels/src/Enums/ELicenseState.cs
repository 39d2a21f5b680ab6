namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// State of a license. Names that the tools read for the same state share one value.
    /// </summary>
    public enum ELicenseState
    {
        /// <summary>
        /// No license units.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// Valid now.
        /// </summary>
        Activated = 1,
        Ready = Activated,
        InUse = Activated,
        Renew = Activated,
        /// <summary>
        /// Not yet begun.
        /// </summary>
        Before = 2,
        /// <summary>
        /// Past its expiry, or trial exhausted.
        /// </summary>
        Expired = 3,
        LicenseExpired = Expired,
        Error = 4,
        ContainsError = Error,
        EnterpriseLicense = 5,
        Suspended = 6,
    }
}
