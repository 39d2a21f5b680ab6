/*
 * Converts between DateTime and the Unix-second values used in licensing XML. DateTime.MinValue
 * and MaxValue both become -1, and any negative input maps back to a default the caller chooses,
 * which lets each property pick its own end of the range.
 */
using System;

namespace telsalia.licensing.gs.licensing.extensions
{
    internal static class DateTimeExtensions
    {
        internal static long ToLicensingLong(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return -1L;
            }

            if (dateTime == DateTime.MaxValue)
            {
                return -1L;
            }

            // A Local or Unspecified DateTime is taken at the machine's local offset and a Utc one
            // at zero, so the seconds count that instant.
            var offset = new DateTimeOffset(dateTime);
            offset = offset.ToUniversalTime();
            return offset.ToUnixTimeSeconds();
        }

        internal static DateTime ToLicensingDateTime(this long value, DateTime defaultTime)
        {
            if (value < 0) return defaultTime;

            var dt = DateTimeOffset.FromUnixTimeSeconds(value);
            // The result is local wall-clock time; for example, 0 in a UTC+9 zone reads nine hours
            // past the epoch. Values beyond the DateTimeOffset range throw
            // ArgumentOutOfRangeException.
            dt = dt.ToLocalTime();
            return dt.DateTime;
        }

        internal static long ToLicensingLongLocalTime(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return -1L;
            }

            if (dateTime == DateTime.MaxValue)
            {
                return -1L;
            }

            // Yields the same seconds as ToLicensingLong, since the Unix count of an offset value
            // does not change when it is converted to UTC.
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }

        internal static DateTime ToLicensingDateTimeLocalTime(this long value, DateTime defaultTime)
        {
            if (value < 0) return defaultTime;

            // No local conversion happens here: the result is the UTC wall-clock time, with Kind
            // Unspecified.
            return DateTimeOffset.FromUnixTimeSeconds(value).DateTime;
        }
    }
}
