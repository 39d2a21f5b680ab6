// Stand-in for the licensing runtime's application context and login session (see
// LicensingAPI.cs and README, "Stand-ins (stubs/)"). Replies are sentinelInfo XML in the schema of
// telsalia.licensing.data; every licence request is refused.
using System;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace com.fenrotia.licensing
{
    /// <summary>
    /// A connection to the licence manager named by appcontext_contact_server. Only this machine
    /// ("no-net", "localhost", the loopback addresses or its host name) answers.
    /// </summary>
    public class ApplicationContext
    {
        private readonly string _contactServer;

        public ApplicationContext(Attribute attribute)
        {
            _contactServer = attribute.Get("appcontext_contact_server");
        }

        /// <summary>
        /// Throws NO_SERVER_RESPONSIBLE when the contact server is not this machine.
        /// </summary>
        internal void CheckServer()
        {
            var server = _contactServer;
            if (string.IsNullOrEmpty(server) || server == "no-net" || server == "localhost" ||
                string.Equals(server, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase) ||
                (IPAddress.TryParse(server, out var address) &&
                 (IPAddress.IsLoopback(address) || Array.IndexOf(Dns.GetHostAddresses(Dns.GetHostName()), address) >= 0)))
            {
                return;
            }
            throw new LicensingException(LicensingException.NO_SERVER_RESPONSIBLE, "No licence manager answers at " + server + ".");
        }

        /// <summary>
        /// Answers a query for a manager that holds nothing: feature enumeration ends at once,
        /// feature, licence and client queries find nothing, there is no sync job. The lock code
        /// and the server info describe this machine.
        /// </summary>
        public string getInfo(string scope, int query)
        {
            CheckServer();
            switch (query)
            {
                case LicensingConstants.FENROTIA_QUERY_FEATURE_INFO_LATEST:
                    // Enumeration by index alone ends at once; a feature asked for by name is
                    // not found.
                    if (!XElement.Parse(scope).Element("feature").HasElements)
                    {
                        throw new LicensingException(LicensingException.NO_MORE_INFO, "No more feature info.");
                    }
                    return Status(LicensingException.LICENSE_NOT_FOUND, "Feature not found.");
                case LicensingConstants.FENROTIA_QUERY_LICENSE_INFO_LATEST:
                    return Status(LicensingException.LICENSE_NOT_FOUND, "License not found.");
                case LicensingConstants.FENROTIA_QUERY_CLIENT_INFO_LATEST:
                    return Status(LicensingException.LICENSE_NOT_FOUND, "No client of this feature.");
                case LicensingConstants.FENROTIA_QUERY_LOCK_CODE_INFO_LATEST:
                    return Reply(new XElement("lockCode",
                        new XElement("selector", "0x8"),
                        new XElement("value", HostNameLockCode())));
                case LicensingConstants.FENROTIA_QUERY_SERVER_INFO_LATEST:
                    return Reply(new XElement("server",
                        new XElement("hostName", Dns.GetHostName()),
                        new XElement("version", typeof(ApplicationContext).Assembly.GetName().Version.ToString())));
                default:
                    return Status(LicensingException.NO_SERVER_RESPONSIBLE_FOR_SYNCHRONIZATION_REQUEST, "No sync job.");
            }
        }

        /// <summary>
        /// Sync, cancel-lease and resume-lease commands: refused, no server takes them.
        /// </summary>
        public string transfer(string command)
        {
            CheckServer();
            throw new LicensingException(LicensingException.NO_SERVER_RESPONSIBLE_FOR_SYNCHRONIZATION_REQUEST, "Transfer refused: " + command);
        }

        /// <summary>
        /// Installing a licence string or a permission ticket: refused.
        /// </summary>
        public string install(string data, string options)
        {
            CheckServer();
            throw new LicensingException(LicensingException.NO_SERVER_RESPONSIBLE, "Install refused.");
        }

        /// <summary>
        /// Uninstalling a licence: this manager holds none.
        /// </summary>
        public void uninstall(string uninstallData)
        {
            CheckServer();
            throw new LicensingException(LicensingException.LICENSE_NOT_FOUND, "License not found.");
        }

        /// <summary>
        /// The host-name lock code: selector 8, then the FNV-1a hash of the upper-case host name.
        /// </summary>
        private static string HostNameLockCode()
        {
            uint hash = 2166136261;
            foreach (var b in Encoding.UTF8.GetBytes(Dns.GetHostName().ToUpperInvariant()))
            {
                hash = (hash ^ b) * 16777619;
            }
            return "8-" + hash.ToString("X8");
        }

        private static string Status(int statusCode, string message)
        {
            return Reply(new XElement("status",
                new XElement("statusCode", statusCode),
                new XElement("statusMessage", message)));
        }

        private static string Reply(XElement element)
        {
            return new XElement("sentinelInfo", element).ToString();
        }
    }

    /// <summary>
    /// One feature login. Every login is refused: this manager holds no licence.
    /// </summary>
    public class LoginSession
    {
        public void login(ApplicationContext context, string featureName, Attribute attribute)
        {
            context.CheckServer();
            throw new LicensingException(LicensingException.LICENSE_NOT_FOUND, "License not found: " + featureName);
        }

        /// <summary>
        /// No login ever succeeds, so there is nothing to release.
        /// </summary>
        public void logout()
        {
        }
    }
}
