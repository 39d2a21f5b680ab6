namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// State of a feature on the license manager. The names set by the floating enumeration share
    /// their values with the names the list converters read.
    /// </summary>
    public enum ELicenseManagerState
    {
        /// <summary>
        /// No license of the feature is held.
        /// </summary>
        IsNotLocked = 0,
        Release = IsNotLocked,
        /// <summary>
        /// A license can be obtained.
        /// </summary>
        CanBeOccupied = 1,
        Acquire = CanBeOccupied,
        CanNotOccupied = 2,
        Occupied = 3,
        /// <summary>
        /// The license manager could not be reached.
        /// </summary>
        H2rCommunicationError = 4,
        AccessError = H2rCommunicationError,
        Unknown = 5,
    }
}
