/*
 * Exception for failed entitlement lookups, carrying either a transport status or a server error
 * code. The WebException constructor copies Message and Status and sets ErrorCode to 0. The
 * ErrorResponse constructor uses Description as the message, has no inner exception and sets
 * StatusCode to Success, so Success marks an error reported in the response body.
 */
using telsalia.ems.data;
using System;
using System.Net;

namespace telsalia.ems
{
    /// <summary>
    /// SentinelEmsException.
    /// </summary>
    public class SentinelEmsException : Exception
    {
        /// <summary>
        /// Private setter, so only the constructors fix this value.
        /// </summary>
        public WebExceptionStatus StatusCode { get; private set; }
        public int ErrorCode { get; set; }

        /// <summary>
        /// SentinelEmsException Constructor.
        /// </summary>
        /// <param name="webException"></param>
        public SentinelEmsException(WebException webException)
            : this(webException.Message, webException, webException.Status, 0) { }

        public SentinelEmsException(ErrorResponse response)
            : this(response.Description, null, WebExceptionStatus.Success, response.errorCode) { }

        /// <summary>
        /// SentinelEmsException Constructor.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusCode"></param>
        /// <param name="innerException"></param>
        public SentinelEmsException(string message, Exception innerException, WebExceptionStatus statusCode, int errorCode)
            : base(message, innerException)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }
    }
}
