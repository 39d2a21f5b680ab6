using System.Net;

namespace telsalia.ems
{
    /// <summary>
    /// Values of SentinelEmsException.StatusCode.
    /// </summary>
    public static class EmsStatusCode
    {
        /// <summary>
        /// The server answered with an error response; any other value is the WebExceptionStatus
        /// of a network error.
        /// </summary>
        public const WebExceptionStatus EmsRestApiClientError = WebExceptionStatus.Success;
    }
}
