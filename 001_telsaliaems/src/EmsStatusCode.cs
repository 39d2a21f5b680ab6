using System.Net;

namespace telsalia.ems
{
    /// <summary>
    /// Status of a SentinelEmsException: the WebExceptionStatus of a network error, or
    /// EmsRestApiClientError when the server answered with an error response.
    /// </summary>
    public enum EmsStatusCode
    {
        EmsRestApiClientError = WebExceptionStatus.Success,
    }
}
