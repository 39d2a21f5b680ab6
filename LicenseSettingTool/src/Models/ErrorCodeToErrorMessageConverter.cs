/*
 * Maps a numeric licensing error code to a localized message from the resources, returning an
 * empty string for any code it does not list so callers can format the result without a null
 * check.
 */
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.Models
{
    internal static class ErrorCodeToErrorMessageConverter
    {
        public static string GetLicenseErrorMessage(int errorCode)
        {
            switch (errorCode)
            {
                case 1038:
                    return Resources.LicenseErrorMsg_1038;
                case 1060:
                    return Resources.LicenseErrorMsg_1060;
                // The six consecutive codes 100026 to 100031 fall through to one shared message.
                case 100026:
                case 100027:
                case 100028:
                case 100029:
                case 100030:
                case 100031:
                    return Resources.LicenseErrorMsg_100026_100031;
                case 210003:
                    return Resources.LicenseErrorMsg_210003;
                case 210005:
                    return Resources.LicenseErrorMsg_210005;
                case 214104:
                    return Resources.LicenseErrorMsg_214104;
                default:
                    return string.Empty;
            }
        }
    }
}
