// Stand-in for the licensing runtime's .NET API (the vendor's SentinelLicensing.dll and the
// licence manager behind it), which cannot be had here. It holds no licence: every licence
// request is refused with a licensing status code, and queries answer for a manager that holds
// nothing. See README, "Stand-ins (stubs/)".
using System;
using System.Collections.Generic;

namespace com.fenrotia.licensing
{
    /// <summary>
    /// Named settings handed to configure, ApplicationContext and login.
    /// </summary>
    public class Attribute : IDisposable
    {
        internal Dictionary<string, string> Values { get; private set; } = new Dictionary<string, string>();

        public void set(string key, string value)
        {
            Values[key] = value;
        }

        internal string Get(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : null;
        }

        public void Dispose()
        {
            Values.Clear();
        }
    }

    /// <summary>
    /// Process-wide runtime setup. configure and cleanup may be repeated in one process.
    /// </summary>
    public static class LicensingAPI
    {
        public static void configure(Attribute attribute)
        {
        }

        public static void cleanup()
        {
        }
    }

    /// <summary>
    /// Query selectors for ApplicationContext.getInfo.
    /// </summary>
    public static class LicensingConstants
    {
        public const int FENROTIA_QUERY_FEATURE_INFO_LATEST = 1;
        public const int FENROTIA_QUERY_LICENSE_INFO_LATEST = 2;
        public const int FENROTIA_QUERY_CLIENT_INFO_LATEST = 3;
        public const int FENROTIA_QUERY_LOCK_CODE_INFO_LATEST = 4;
        public const int FENROTIA_QUERY_SERVER_INFO_LATEST = 5;
        public const int FENROTIA_QUERY_SYNC_LICENSE_JOB_INFO_LATEST = 6;
    }

    /// <summary>
    /// A runtime failure with its licensing status code.
    /// </summary>
    public class LicensingException : Exception
    {
        /// <summary>No more info: the index is past the last entry.</summary>
        internal const int NO_MORE_INFO = 210010;
        /// <summary>No server responsible (here: the contact server does not answer).</summary>
        internal const int NO_SERVER_RESPONSIBLE = 210018;
        /// <summary>The licence asked for is not held.</summary>
        internal const int LICENSE_NOT_FOUND = 210133;
        /// <summary>No server responsible for a synchronization request.</summary>
        internal const int NO_SERVER_RESPONSIBLE_FOR_SYNCHRONIZATION_REQUEST = 214109;

        private readonly int _statusCode;

        public LicensingException(int statusCode, string message) : base(message)
        {
            _statusCode = statusCode;
        }

        public int getStatusCode()
        {
            return _statusCode;
        }

        public string getMessage()
        {
            return Message;
        }
    }
}
