namespace NAZCA5.License.Models.Enums
{
    /// <summary>
    /// Outcome of checking a license file entry against the configured products.
    /// </summary>
    public enum EActivationFlag
    {
        None = 0,
        Active = 1,
        ProductNotFound = 2,
        NotExist = 3,
        NotFloatingLicense = 4,
        FloatingLicense = 5,
        TypeMismatch = 6,
        LockCodeDoesNotMatch = 7,
        LockCodeMismatch = 8,
    }
}
