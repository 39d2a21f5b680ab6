namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// Result of an activation. Licensing status codes and the checker's exit codes are cast into
    /// this type, so the named values other than Success (exit code 0) are negative and collide
    /// with none of them. Names set and read for the same result share one value.
    /// </summary>
    public enum EActivationResult
    {
        Success = 0,
        Succeed = Success,
        Succeeded = Success,
        NotSet = -1,
        /// <summary>
        /// Waiting for the activation to run.
        /// </summary>
        Waiting = -2,
        Start = Waiting,
        Activating = Waiting,
        Now = Waiting,
        IsPending = Waiting,
        NotActivated = Waiting,
        SecurityException = -3,
        SecurityError = SecurityException,
        IOException = -4,
        IOError = IOException,
        UnauthorizedAccessException = -5,
        UnauthorizedAccessError = UnauthorizedAccessException,
        CheckLicenseAppNotFoundException = -6,
        InvalidByFatalError = CheckLicenseAppNotFoundException,
        UnknownError = -7,
        InvalidByUnknownError = -8,
    }
}
