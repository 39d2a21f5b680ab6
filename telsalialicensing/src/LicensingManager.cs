/*
 * Wraps a licensing library behind a singleton LicensingManager that owns one shared application
 * context. Initialize must run before the other calls, since queries, logins, installs and
 * transfers all use that context, and Finally tears it down. Queries build a small scope XML
 * string, pass it to the context's getInfo, and deserialize the reply with the data classes' Parse
 * methods; a returned status element becomes a LicensingException. Logins are kept per name and
 * version in Licensee objects, each with its own session. Lease operations first wait for node
 * registration, send a transfer command on a worker thread, then poll the sync job until it
 * settles.
 */
using telsalia.licensing.data;
using telsalia.licensing.enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace telsalia.licensing
{
    /// <summary>
    /// Holds one feature login: the name and optional version it was made with, and the library
    /// session opened by Login, which Logout later closes.
    /// </summary>
    internal class Licensee
    {
        internal string Name { get; private set; } = string.Empty;
        internal string Version { get; private set; } = string.Empty;

        /// <summary>
        /// Created by Login and reused for the retry after a sync; it stays null until Login runs,
        /// so Logout must follow a Login.
        /// </summary>
        private com.fenrotia.licensing.LoginSession _session;

        internal Licensee(string name, string version = "")
        {
            Name = name;
            Version = version;
        }

        /// <summary>
        /// Logs in to the feature and retries once, after a sync, when the first attempt fails with
        /// one of the two no-responsible-server codes. Any other library error, including one from
        /// the retry, leaves as this namespace's LicensingException; a failure inside Sync
        /// propagates already wrapped.
        /// </summary>
        internal void Login(com.fenrotia.licensing.ApplicationContext context)
        {
            try
            {
                var attr = new com.fenrotia.licensing.Attribute();
                // The version attribute is set only when a version was given, so an empty version
                // logs in without one.
                if (!string.IsNullOrEmpty(Version)) attr.set("login_feature_version", Version);

                try
                {
                    _session = new com.fenrotia.licensing.LoginSession();
                    _session.login(context, Name, attr);
                }
                catch (com.fenrotia.licensing.LicensingException le)
                {
                    // Only these two codes take the sync-and-retry path; rethrowing here hands
                    // every other code to the outer catch, which wraps it.
                    if (le.getStatusCode() != 210018 /* NO_SERVER_RESPONSIBLE */ &&
                        le.getStatusCode() != 214109 /* NO_SERVER_RESPONSIBLE_FOR_SYNCHRONIZATION_REQUEST */)
                    {
                        // 上記以外のエラーの場合はランタイム例外発生
                        throw le;
                    }
                    // 1分以内に初回認証を行う場合は、ノードロック認証サーバにサーバ情報の登録が完了していない可能性がある
                    Sync(context);

                    // 再チャレンジ
                    _session.login(context, Name, attr);
                }
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        internal void Logout()
        {
            try
            {
                _session.logout();
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Sends the sync command through the context's transfer call. The reply is discarded and
        /// only library errors surface, wrapped.
        /// </summary>
        internal void Sync(com.fenrotia.licensing.ApplicationContext context)
        {
            try
            {
                string command = "<sync />";
                context.transfer(command);
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Polls the latest sync job info until its parsed StatusCode is neither -1 nor -2, then
        /// returns it. A LICENSE_NOT_FOUND error restarts the query at once, with no wait between
        /// attempts; other library errors are wrapped.
        /// </summary>
        internal SyncLeaseLicenseJobInfo GetSyncLeaseLicenseJob(com.fenrotia.licensing.ApplicationContext context)
        {
            try
            {
                SyncLeaseLicenseJobInfo info;
                while (true)
                {
                    string rawData;
                    try
                    {
                        rawData = context.getInfo("<sentinelScope/>", com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_SYNC_LICENSE_JOB_INFO_LATEST);
                    }
                    catch (com.fenrotia.licensing.LicensingException le)
                    {
                        if (le.getStatusCode() == 210133 /* LICENSE_NOT_FOUND */)
                        {
                            continue;
                        }
                        throw le;
                    }

                    info = SyncLeaseLicenseJobInfo.Parse(rawData);

                    if (info.StatusCode != -1 && info.StatusCode != -2)
                    {
                        break;
                    }
                }
                return info;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }
    }

    /// <summary>
    /// Error type raised throughout this wrapper; Status keeps the numeric code taken from the
    /// library exception or from a reply's status element, so callers can branch on it.
    /// </summary>
    public class LicensingException : Exception
    {
        public int Status { get; private set; }

        public LicensingException(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    public class LicensingManager
    {
        /// <summary>
        /// Created eagerly when the type is first used; the private constructor keeps this the only
        /// instance, so all callers share one context and one login table.
        /// </summary>
        public static LicensingManager Instance { get; private set; } = new LicensingManager();

        /// <summary>
        /// Tells GetSyncLeaseLicenseJobInfoAsync which job states end its wait; see the loop
        /// condition there.
        /// </summary>
        public enum ELeaseOperation : int
        {
            SyncOperation = 2,
            ResumeOperation = 4
        }

        /// <summary>
        /// Set by Initialize and cleared by Finally or by a failed Initialize; the public methods
        /// use it without a null check.
        /// </summary>
        private com.fenrotia.licensing.ApplicationContext _context;

        /// <summary>
        /// Login table keyed by name and version. Tuple compares both items by value, so a second
        /// Login with the same pair is refused.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, Licensee> _licensees = new Dictionary<Tuple<string, string>, Licensee>();

        private LicensingManager()
        {
        }

        /// <summary>
        /// Configures the library, optionally with a license file path, then creates the
        /// application context with the given contact server, a remote-session setting and a
        /// network timeout. On a library error the context is cleared and a wrapped exception is
        /// thrown.
        /// </summary>
        public void Initialize(string server = "no-net", string licensePath = null)
        {
            // SetConfigure reports failure only through its return value, which is not checked
            // here, so context creation goes ahead even when configuring failed.
            SetConfigure(licensePath);

            try
            {
                var attr = new com.fenrotia.licensing.Attribute();
                attr.set("appcontext_contact_server", server);
                attr.set("appcontext_control_remote_session", "allow-terminal-allow-rdp");
                attr.set("appcontext_network_timeout", "3");

                _context = new com.fenrotia.licensing.ApplicationContext(attr);
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                // Clearing the field makes a later Finally return early instead of calling
                // cleanup.
                _context = null;
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Passes the license file path, when given, to the library's global configure call; with
        /// no path an empty attribute set is configured. Library errors become false instead of an
        /// exception.
        /// </summary>
        private bool SetConfigure(string licensePath = null)
        {
            var attr = new com.fenrotia.licensing.Attribute();
            try
            {
                if (!string.IsNullOrEmpty(licensePath))
                {
                    attr.set("config_lservrc_file", licensePath);
                }

                com.fenrotia.licensing.LicensingAPI.configure(attr);
            }
            catch (com.fenrotia.licensing.LicensingException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tears the library down once: clearing the context first makes a second call, or a call
        /// after a failed Initialize, return before cleanup.
        /// </summary>
        public void Finally()
        {
            if (_context == null) return;

            _context = null;

            com.fenrotia.licensing.LicensingAPI.cleanup();
        }

        /// <summary>
        /// Logs in a feature and records it under its name and version. The entry is added only
        /// after the login succeeds, so a failed login leaves no entry and can be tried again; a
        /// duplicate pair throws InvalidOperationException before any library call.
        /// </summary>
        public void Login(string name, string version = "")
        {
            var key = new Tuple<string, string>(name, version);
            if (_licensees.Any(l => l.Key.Equals(key)))
            {
                throw new InvalidOperationException();
            }

            var licensee = new Licensee(name, version);
            licensee.Login(_context);
            _licensees.Add(key, licensee);
        }

        /// <summary>
        /// Probes a login with an optional version and vendor usage string, without storing
        /// anything in the login table. Any exception, not only a library one, yields false instead
        /// of propagating.
        /// </summary>
        public bool TryLogin(string name, string version, string VenderUsageStr)
        {
            var attr = new com.fenrotia.licensing.Attribute();
            try
            {
                // 指定されたライセンスのライセンスサーバからライセンスを借りられるかどうか実際に認証を実行し、直ぐに返却し確認
                if (version != "") attr.set("login_feature_version", version);
                if (VenderUsageStr != "") attr.set("login_vendor_usage_data", VenderUsageStr);
                var session = new com.fenrotia.licensing.LoginSession();
                session.login(_context, name, attr);
                System.Threading.Thread.Sleep(100);
                session.logout();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (attr != null) attr.Dispose();
            }
        }

        /// <summary>
        /// Builds a scope naming the feature plus a client index. For example, name A, version 1
        /// and index 2 give a feature element holding name A and version 1, followed by a client
        /// element with index 2, all inside sentinelScope. Returns the parsed client element unless
        /// the reply carries a status.
        /// </summary>
        public ClientInfo GetClientInfo(int index, string name, string version = "")
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<sentinelScope>");
                scope.Append("<feature>");
                scope.AppendFormat("<name>{0}</name>", name);
                scope.AppendFormat("<version>{0}</version>", version);
                scope.Append("</feature>");
                scope.AppendFormat("<client index=\"{0}\"/>", index);
                scope.Append("</sentinelScope>");

                string xml = scope.ToString();
                var result = GetClientInfoResult.Parse(_context.getInfo(xml, com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_CLIENT_INFO_LATEST));

                // A status element marks a failed query. The exception thrown here is this
                // namespace's type, so the catch below, which handles only the library's type,
                // lets it pass unchanged.
                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.ClientInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Same pattern as GetClientInfo, but the feature element is fixed at index 0 and there is
        /// no client element; returns the parsed feature element.
        /// </summary>
        public FeatureInfo GetFeatureInfo(string name, string version = "")
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<sentinelScope>");
                scope.Append("<feature index=\"0\">");
                scope.AppendFormat("<name>{0}</name>", name);
                scope.AppendFormat("<version>{0}</version>", version);
                scope.Append("</feature>");
                scope.Append("</sentinelScope>");

                string xml = scope.ToString();
                var result = GetFeatureInfoResult.Parse(_context.getInfo(xml, com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_FEATURE_INFO_LATEST));

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.FeatureInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Adds a license element with the given index and an empty hash request to the feature
        /// scope, then queries license info.
        /// </summary>
        public FeatureInfo GetLicenseInfo(string name, string version, int licenseIndex)
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<sentinelScope>");
                scope.Append("<feature index=\"0\">");
                scope.AppendFormat("<name>{0}</name>", name);
                scope.AppendFormat("<version>{0}</version>", version);
                scope.Append("</feature>");
                scope.AppendFormat("<license index=\"{0}\">", licenseIndex);
                scope.Append("<hash/>");
                scope.Append("</license>");
                scope.Append("</sentinelScope>");

                string xml = scope.ToString();
                // The license info reply is read through GetFeatureInfoResult, so the result is
                // the feature element that reply carries.
                var result = GetFeatureInfoResult.Parse(_context.getInfo(xml, com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_LICENSE_INFO_LATEST));

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.FeatureInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Looks a feature up by position only: the scope holds just a self-closing feature element
        /// with the index.
        /// </summary>
        public FeatureInfo GetFeatureInfo(int index)
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<sentinelScope>");
                scope.AppendFormat("<feature index=\"{0}\" />", index);
                scope.Append("</sentinelScope>");

                string xml = scope.ToString();
                var result = GetFeatureInfoResult.Parse(_context.getInfo(xml, com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_FEATURE_INFO_LATEST));

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.FeatureInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        public LockCodeInfo GetLockCodeInfo(ELockSelector selector)
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<sentinelScope>");
                // The selector is written as 0x followed by the enum value's hex digits, the same
                // form LockCodeInfo.HexSelector reads.
                scope.AppendFormat("<lockSelector>0x{0}</lockSelector>", selector.ToString("x"));
                scope.Append("</sentinelScope>");

                string xml = scope.ToString();
                var result = GetLockCodeInfoResult.Parse(_context.getInfo(xml, com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_LOCK_CODE_INFO_LATEST));

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.LockCodeInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// ローカルサーバの情報を取得
        /// </summary>
        /// <returns>ローカルサーバの情報が含まれるServerInfoオブジェクト</returns>
        public ServerInfo GetServerInfo()
        {
            try
            {
                // An empty scope asks for the local server's info; a status element in the reply
                // still throws.
                var result = GetServerInfoResult.Parse(_context.getInfo("<sentinelScope/>", com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_SERVER_INFO_LATEST));

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                return result.ServerInfo;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// Polls the latest sync job once a second and returns it once it settles.
        /// LICENSE_NOT_FOUND waits and retries; other library errors and status elements throw.
        /// Status -1 always keeps polling, while status 1 keeps polling for ResumeOperation but
        /// ends the wait for SyncOperation. For example, a job at 1 is returned at once after
        /// SyncAsync, but ResumeLeaseAsync waits until it changes; -2 or any other value ends both.
        /// </summary>
        public async Task<SyncLeaseLicenseJobInfo> GetSyncLeaseLicenseJobInfoAsync(ELeaseOperation operation)
        {
            GetSyncLeaseLicenseJobInfoResult result;
            string rawData;
            while (true)
            {
                try
                {
                    rawData = _context.getInfo("<sentinelScope/>", com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_SYNC_LICENSE_JOB_INFO_LATEST);
                }
                catch (com.fenrotia.licensing.LicensingException le)
                {
                    if (le.getStatusCode() == 210133 /* LICENSE_NOT_FOUND */)
                    {
                        await Task.Delay(1000);
                        continue;
                    }
                    throw new LicensingException(le.getStatusCode(), le.getMessage());
                }

                result = GetSyncLeaseLicenseJobInfoResult.Parse(rawData);

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                if (result.SyncLeaseLicenseJobInfo.StatusCode != -1 &&
                    (result.SyncLeaseLicenseJobInfo.StatusCode != 1 || operation == ELeaseOperation.SyncOperation))
                {
                    break;
                }

                await Task.Delay(1000);
            }
            return result.SyncLeaseLicenseJobInfo;
        }


        /// <summary>
        /// Waits until the latest sync job has a status other than -2, polling every 2 seconds,
        /// including while the query reports LICENSE_NOT_FOUND. The loop has no time limit and
        /// leaves only by that status or by an exception, which is wrapped.
        /// </summary>
        public async Task CheckNodeRegistrationAsync()
        {
            GetSyncLeaseLicenseJobInfoResult result;
            string rawData;
            while (true)
            {
                try
                {
                    rawData = _context.getInfo("<sentinelScope/>", com.fenrotia.licensing.LicensingConstants.FENROTIA_QUERY_SYNC_LICENSE_JOB_INFO_LATEST);
                }
                catch (com.fenrotia.licensing.LicensingException le)
                {
                    if (le.getStatusCode() == 210133 /* LICENSE_NOT_FOUND */)
                    {
                        await Task.Delay(2000);
                        continue;
                    }
                    throw new LicensingException(le.getStatusCode(), le.getMessage());
                }

                result = GetSyncLeaseLicenseJobInfoResult.Parse(rawData);

                if (result.StatusInfo != null)
                {
                    throw new LicensingException(result.StatusInfo.StatusCode, result.StatusInfo.StatusMessage);
                }

                if (result.SyncLeaseLicenseJobInfo.StatusCode != -2)
                {
                    break;
                }

                await Task.Delay(2000);
            }
        }


        /// <summary>
        /// ローカルのライセンス情報を強制的にライセンス認証サーバへ送信し、情報を同期
        /// </summary>
        /// <returns>SyncLeaseLicenseJobInfo</returns>
        public async Task<SyncLeaseLicenseJobInfo> SyncAsync()
        {
            try
            {
                // Sync, cancel and resume all wait here first, so while the job status stays at -2
                // no command is sent.
                await CheckNodeRegistrationAsync();
                // The blocking transfer runs on a thread-pool thread. Awaiting it rethrows a
                // library exception, so the catch below can wrap it; the transfer reply is
                // discarded.
                await Task.Run(() =>
                {
                    string command = "<sync />";
                    return _context.transfer(command);
                });
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
            // Outside the try, because GetSyncLeaseLicenseJobInfoAsync wraps its own errors;
            // SyncOperation makes it stop at any status other than -1.
            return await GetSyncLeaseLicenseJobInfoAsync(ELeaseOperation.SyncOperation);
        }

        /// <summary>
        /// ローカルのライセンス情報をライセンス認証サーバへ返却
        /// </summary>
        public async Task CancelLeaseAsync()
        {
            try
            {
                // Resends the cancel command until it succeeds or fails with a code outside the
                // retry list.
                await CheckNodeRegistrationAsync();

                com.fenrotia.licensing.LicensingException lastError;
                while (true)
                {
                    try
                    {
                        await Task.Run(() =>
                        {
                            string command = "<cancelLease />";
                            return _context.transfer(command);
                        });
                        return;
                    }
                    catch (com.fenrotia.licensing.LicensingException le)
                    {
                        // Codes 210253 and 210254 wait 3 seconds before resending; 210133 resends
                        // at once; any other code leaves the loop.
                        lastError = le;
                        if (lastError.getStatusCode() == 210253 /* CANNOT_CANCEL_LEASE_OPERATION_USER_CLIENT_ENDED */)
                        {
                            await Task.Delay(3000);
                        }
                        else if (lastError.getStatusCode() == 210254 /* CANNOT_CANCEL_BORROW_LEASE_OPERATION_USER_CLIENT_ENDED */)
                        {
                            await Task.Delay(3000);
                        }
                        else if (lastError.getStatusCode() != 210133 /* LICENSE_NOT_FOUND */)
                        {
                            break;
                        }
                    }
                }
                // Reached only through break, so lastError holds the failure that ended the loop;
                // the outer catch wraps it.
                throw lastError;
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        public async Task<SyncLeaseLicenseJobInfo> ResumeLeaseAsync()
        {
            try
            {
                // Same registration wait and worker-thread transfer as SyncAsync, with the resume
                // command.
                await CheckNodeRegistrationAsync();

                await Task.Run(() =>
                {
                    string command = "<resumeLease />";
                    return _context.transfer(command);
                });
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
            // ResumeOperation keeps the poll going while the job is at -1 or 1.
            return await GetSyncLeaseLicenseJobInfoAsync(ELeaseOperation.ResumeOperation);
        }

        /// <summary>
        /// ローカルのライセンス情報をインストール
        /// </summary>
        public void InstallLicenseString(string licenseString)
        {
            try
            {
                // The license string goes to the context's install call with a null second
                // argument; the returned reply is ignored.
                _context.install(licenseString, null);
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// 指定したローカルのライセンス情報をアンインストール
        /// </summary>
        public void UninstallLicense(string licenseHash)
        {
            try
            {
                var scope = new StringBuilder();
                scope.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                scope.Append("<uninstallData>");
                scope.Append("<license></license>");
                // The license element is left empty, so the hash is what names the license to
                // remove.
                scope.AppendFormat("<licenseHash>{0}</licenseHash>", licenseHash);
                scope.Append("</uninstallData>");
                string uninstallData = scope.ToString();
                _context.uninstall(uninstallData);
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }

        /// <summary>
        /// ローカルの権利チケットを取り込む
        /// </summary>
        /// <returns>権利チケット取り込みの結果</returns>
        public byte[] InstallPermissionTicket(byte[] bytes)
        {
            try
            {
                // The ticket bytes travel to the install call as Base64 text.
                string base64str = Convert.ToBase64String(bytes);
                string reply = _context.install(base64str, null);
                // The reply is decoded from Base64 back into bytes; a FormatException from a reply
                // that is not Base64 is not caught here.
                return Convert.FromBase64String(reply);
            }
            catch (com.fenrotia.licensing.LicensingException le)
            {
                throw new LicensingException(le.getStatusCode(), le.getMessage());
            }
        }
    }
}
