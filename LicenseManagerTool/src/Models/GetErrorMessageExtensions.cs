/*
 * Turns the activation result stored on a product license info into a localized message for the
 * user. Known results, including the in-progress and success states, each map to their own
 * resource text; any other value falls back to a generic format that shows the result's numeric
 * code.
 */
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseManagerTool.Models
{
    internal static class GetErrorMessageExtensions
    {
        public static string GetErrorMessage(this ProductLicenseInfo productLicenseInfo)
        {
            switch (productLicenseInfo.ActivationResult)
            {
                case EActivationResult.Activating:
                    return Properties.Resources.Activating;
                case EActivationResult.NotSet:
                    return Properties.Resources.ActivationResult_NotSet;
                case EActivationResult.Succeed:
                    return Properties.Resources.ActivationResult_Succeed;
                case EActivationResult.SecurityException:
                    return Properties.Resources.ActivationResult_SecurityException;
                case EActivationResult.IOException:
                    return Properties.Resources.ActivationResult_IOException;
                case EActivationResult.UnauthorizedAccessException:
                    return Properties.Resources.ActivationResult_UnauthorizedAccessException;
                case EActivationResult.CheckLicenseAppNotFoundException:
                    return Properties.Resources.ActivationResult_CheckLicenseAppNotFoundException;
                default:
                    // Covers every result not listed above. The enum value is passed as an int, so
                    // for example a value of 7 reaches the format as the number 7 rather than as
                    // its name.
                    return string.Format(
                        Properties.Resources.ActivationResult_UnknownError,
                        (int)productLicenseInfo.ActivationResult);
            }
        }
    }
}
