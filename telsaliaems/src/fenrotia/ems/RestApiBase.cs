/*
 * Performs authenticated JSON GET requests for the API classes that derive from it. GetAsync sets
 * up a WebClientEx with the proxy chosen by GetWebProxy and a Basic Authorization header. It runs
 * the blocking DownloadString on the thread pool and returns either the body or the exception it
 * caught. WebClientEx adds a per-request timeout and a cookie container.
 */
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace fenrotia.ems
{
    /// <summary>
    /// RestApiBase
    /// </summary>
    public class RestApiBase
    {
        protected RestApiBase() { }

        protected static async Task<string> GetAsync(string uri, string username, string password, ProxySetting proxySetting)
        {
            Exception ex;
            using (var webClient = new WebClientEx())
            {
                webClient.Proxy = GetWebProxy(uri, proxySetting);

                // For username u and password p, the header value is "Basic " plus the Base64 of
                // the ASCII bytes of "u:p". Any non-ASCII character becomes '?' before encoding.
                var userPassword = Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", username, password)));
                webClient.Headers[HttpRequestHeader.Authorization] = string.Format("Basic {0}", userPassword);

                webClient.Headers.Add("Content-Type", "application/json");
                webClient.Headers.Add("Accept", "application/json");
                webClient.Encoding = Encoding.UTF8;

                ex = null;
                // The exception is caught inside the task and stored in ex, then rethrown after
                // the await. A WebException from an HTTP error status therefore reaches the caller
                // of GetAsync.
                var s = await Task.Run(() => { try { return webClient.DownloadString(uri); } catch (Exception e) { ex = e; return null; } });
                if (ex != null)
                    throw ex;

                return s;
            }
        }

        private static IWebProxy GetWebProxy(string uri, ProxySetting proxySetting)
        {
            IWebProxy proxyVal;
            // Custom uses the configured host and port, and AutoDetect uses the system proxy. Any
            // other mode returns null, which makes WebClient connect directly.
            switch (proxySetting.ProxyMode)
            {
                case EProxyMode.Custom:
                    proxyVal = new WebProxy(proxySetting.ProxyHost, proxySetting.ProxyPort);
                    break;
                case EProxyMode.AutoDetect:
                    proxyVal = WebRequest.GetSystemWebProxy();
                    break;
                default:
                    return null;
            }

            // Credentials are attached only when the user is not blank and the password is not
            // empty.
            if (!string.IsNullOrWhiteSpace(proxySetting.ProxyUser) && !string.IsNullOrEmpty(proxySetting.ProxyPassword))
                proxyVal.Credentials = new NetworkCredential(proxySetting.ProxyUser, proxySetting.ProxyPassword);

            return proxyVal;
        }

        private class WebClientEx : WebClient
        {
            public CookieContainer CookieContainer { get; set; }
            /// <summary>
            /// In milliseconds. The parameterless constructor used by GetAsync keeps 10000, which
            /// is 10 seconds per request.
            /// </summary>
            public int Timeout { get; set; } = 10000;

            public WebClientEx() { }

            public WebClientEx(int timeout)
            {
                Timeout = timeout;
            }

            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest w = base.GetWebRequest(uri);
                // Applied to every request WebClient creates, which covers the synchronous
                // DownloadString call.
                w.Timeout = Timeout;
                if (w is HttpWebRequest)
                    ((HttpWebRequest)w).CookieContainer = CookieContainer;
                return w;
            }
        }
    }
}
