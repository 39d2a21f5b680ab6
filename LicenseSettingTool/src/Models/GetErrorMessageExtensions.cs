/*
 * Turns a product's activation result into display text: named results map straight to resource
 * strings, and any other value is shown with its numeric code plus whatever extra message
 * ErrorCodeToErrorMessageConverter holds for that code.
 */
using LicenseSettingTool.Properties;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.Models
{
    internal static class GetErrorMessageExtensions
    {
        public static string GetErrorMessage(this ProductLicenseInfo productLicenseInfo)
        {
            switch (productLicenseInfo.ActivationResult)
            {
                case EActivationResult.Now:
                    return Resources.Activating;
                case EActivationResult.NotSet:
                    return Resources.ActivationResult_NotSet;
                case EActivationResult.Succeed:
                    return Resources.ActivationResult_Succeed;
                case EActivationResult.SecurityException:
                    return Resources.ActivationResult_SecurityException;
                case EActivationResult.IOException:
                    return Resources.ActivationResult_IOException;
                case EActivationResult.UnauthorizedAccessException:
                    return Resources.ActivationResult_UnauthorizedAccessException;
                case EActivationResult.CheckLicenseAppNotFoundException:
                    return Resources.ActivationResult_CheckLicenseAppNotFoundException;
                default:
                    // Any value not listed above is treated as a raw library error code; for
                    // example a result whose underlying value is 1060 fills the unknown-error
                    // template with 1060 and the resource message for 1060, while an unlisted
                    // number gets an empty second argument.
                    int errorCode = (int)productLicenseInfo.ActivationResult;
                    return string.Format(Resources.ActivationResult_UnknownError, errorCode, ErrorCodeToErrorMessageConverter.GetLicenseErrorMessage(errorCode));
            }
        }
    }
}
