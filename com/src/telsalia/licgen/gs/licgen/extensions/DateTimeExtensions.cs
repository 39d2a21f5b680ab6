/*
 * Converts between DateTime and the time text used in the license XML. DateTime.MinValue maps to
 * the sentinel "No Check" and DateTime.MaxValue maps to "Never".
 */
using System;

namespace telsalia.licgen.gs.licgen.extensions
{
    internal static class DateTimeExtensions
    {
        internal static string ToLicGenString(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
                return "No Check";
            
            if (dateTime == DateTime.MaxValue)
                return "Never";
            
            // DateTimeOffset treats a DateTime whose Kind is not Utc as local time, so the Unix
            // seconds it gives depend on the machine's time zone.
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds().ToString();
        }
        
        internal static DateTime ToLicGenDateTime(this string dateTimeString)
        {
            if (dateTimeString == "No Check")
                return DateTime.MinValue;
            
            if (dateTimeString == "Never")
                return DateTime.MaxValue;
            
            // Text that cannot be parsed yields MinValue, which is the same value that "No Check"
            // gives.
            if (!DateTime.TryParse(dateTimeString, out var dateTime))
                return DateTime.MinValue;

            return dateTime;
        }
    }
}
