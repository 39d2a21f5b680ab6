/*
 * Reads the tool's settings from the executable's configuration file and exposes them, together
 * with a snapshot of the local license manager, as one shared instance. Initialize must run first:
 * it opens the configuration that every Setting and Save call goes through, loads the product
 * list, proxy and activation settings, and takes the first snapshot. UpdateStatus rebuilds that
 * snapshot. It queries the two services, connects to the license manager on this machine, lists
 * its features and their clients, and matches them to the configured product features. It then
 * assigns every result and raises one change notification. Starting or stopping the services ends
 * with a fresh snapshot, and each Save writes the file at once.
 */
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Text.Json;
using System.Threading.Tasks;
using telsalia.licensing;

namespace LicenseManagerTool.Models
{
    /// <summary>
    /// ツールの設定(構成ファイル)と、ライセンスマネージャーおよびそのサービスの状態
    /// </summary>
    internal class AppSetting : NotificationObject
    {
        #region 定数

        /// <summary>ライセンスマネージャーのサービス名</summary>
        private const string LicenseManagerServiceName = "SentinelRMS";
        /// <summary>クラウドアドオンのサービス名</summary>
        private const string SCLAddOnServiceName = "SentinelSCLAddOn";
        /// <summary>SCP サービスモジュールのプログラム名(ツールと同じフォルダ)</summary>
        private const string SCPServiceModuleName = "SCPServiceModule.exe";
        /// <summary>このマシンのライセンスマネージャーへの接続先</summary>
        private const string LocalManagerAddress = "localhost";
        /// <summary>機能の列挙の終端を表すステータス</summary>
        private const int NoMoreInfoStatus = 210010;
        /// <summary>サービスの開始・停止を待つ時間</summary>
        private static readonly TimeSpan ServiceTimeout = TimeSpan.FromSeconds(30);

        #endregion 定数

        #region プロパティ

        /// <summary>
        /// The only instance, because the constructor is private. Properties backed by the
        /// configuration can only be read after Initialize has set _configuration.
        /// </summary>
        public static AppSetting Instance { get; } = new AppSetting();

        /// <summary>ライセンス認証サーバ(EMS)のホスト名</summary>
        public string EMSAddress => Setting("EMSAddress");

        /// <summary>アクティベーションサーバ(YPS)のホスト名</summary>
        public string YPSAddress => Setting("YPSAddress");

        /// <summary>ツールと同じフォルダに置く SCP ファイルの名前</summary>
        public string SCPFileName => Setting("SCPFileName");

        /// <summary>ロックコード出力後の中断状態(再起動後も保持)</summary>
        public bool IsSuspended => bool.Parse(Setting("IsSuspended"));

        /// <summary>
        /// Loaded from JSON in Initialize. Callers change this object and then call
        /// SaveProxySetting to write it back under the same key.
        /// </summary>
        public ProxySetting ProxySetting { get; set; }

        /// <summary>
        /// Built in Initialize from three separate keys. SaveActivationSetting writes the same
        /// three keys back.
        /// </summary>
        public ActivationSetting ActivationSetting { get; set; }

        /// <summary>管理する製品(構成ファイルの製品一覧)</summary>
        public List<ProductInfo> ProductInfoList { get; private set; } = new List<ProductInfo>();

        /// <summary>ライセンスマネージャーとクラウドアドオンを合わせたサービスの状態。ライセンスマネージャーがなければ NotFound</summary>
        public ServiceStatus LicenseManagerStatus { get; private set; }

        /// <summary>クラウドアドオンのサービスの状態</summary>
        public ServiceStatus SCLAddOnStatus { get; private set; }

        /// <summary>
        /// Host name reported by the license manager. It stays empty when the last UpdateStatus
        /// could not connect.
        /// </summary>
        public string ManagerHostName { get; private set; } = string.Empty;

        /// <summary>ライセンスマネージャーの IP アドレス</summary>
        public string ManagerAddress { get; private set; } = string.Empty;

        /// <summary>
        /// Version reported by the license manager. It is empty when the connection failed.
        /// </summary>
        public string ManagerVersion { get; private set; } = string.Empty;

        /// <summary>ライセンスマネージャーにある製品ごとのライセンス</summary>
        public List<ProductLicenseInfo> ProductLicenseInfoList { get; private set; } = new List<ProductLicenseInfo>();

        /// <summary>
        /// NotSet until the first UpdateStatus. After that it depends on whether the SCP file
        /// exists and whether any product license was found.
        /// </summary>
        public DeploymentType DeploymentType { get; private set; } = DeploymentType.NotSet;

        /// <summary>エンタイトルメントID。ない場合は "-"</summary>
        public string EntitlementID { get; private set; } = "-";

        #endregion プロパティ

        /// <summary>
        /// Opened by Initialize. Setting reads from it, and Save both changes it and writes it to
        /// disk.
        /// </summary>
        private Configuration _configuration;

        private AppSetting()
        { }

        #region メソッド

        /// <summary>
        /// 構成ファイルを読み込み、サービスとライセンスマネージャーの状態を取得する
        /// </summary>
        /// <returns>設定を読み込めなければ false</returns>
        public bool Initialize()
        {
            // Any exception while loading, such as malformed JSON or a name that does not parse as
            // the enum, returns false. Values assigned before the failure stay set, and no status
            // snapshot is taken.
            try
            {
                // Opens the .config file that belongs to the executing assembly's file.
                _configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                ProductInfoList = JsonSerializer.Deserialize<List<ProductInfo>>(Setting("ProductInfoList"));
                ProxySetting = JsonSerializer.Deserialize<ProxySetting>(Setting("ProxySetting"));
                ActivationSetting = new ActivationSetting
                {
                    FingerprintFriendlyName = Setting("FingerprintFriendlyName"),
                    LoggingSetting = new LoggingSetting
                    {
                        Logging = (ELogging)Enum.Parse(typeof(ELogging), Setting("Logging")),
                        LogLevel = (ELogLevel)Enum.Parse(typeof(ELogLevel), Setting("LogLevel")),
                    },
                };
            }
            catch (Exception)
            {
                return false;
            }
            // The first snapshot runs synchronously on the caller's thread. Later refreshes go
            // through UpdateStatusAsync.
            UpdateStatus();
            return true;
        }

        /// <summary>
        /// サービスの状態、ライセンスマネージャーの情報とライセンス、設置種別とエンタイトルメントIDを取得し直す
        /// </summary>
        public Task UpdateStatusAsync()
        {
            // Runs on the thread pool. Because UpdateStatus is synchronized on the instance,
            // overlapping refreshes run one after another instead of sharing a license manager
            // session.
            return Task.Run(UpdateStatus);
        }

        // 同時に呼ばれても、ライセンスマネージャーへの接続は一度に一つ
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateStatus()
        {
            // ライセンスマネージャーがなければ NotFound、あれば実行中のサービスの組み合わせ
            SCLAddOnStatus = GetServiceStatus(SCLAddOnServiceName);
            // SCLAddOnStatus is read first because the combined status below needs it.
            var licenseManagerStatus = GetServiceStatus(LicenseManagerServiceName);
            // Adds one running flag for each service found running. For example, manager Running
            // and add-on Stopped gives LicenseManagerRunning alone, and both Running gives both
            // flags OR'ed together.
            var runningStatus = (licenseManagerStatus == ServiceStatus.Running ? ServiceStatus.LicenseManagerRunning : 0) | (SCLAddOnStatus == ServiceStatus.Running ? ServiceStatus.SCLAddOnRunning : 0);
            // A missing manager service always gives NotFound. If the service exists but nothing
            // runs, the result is Stopped; for example, manager Stopped and add-on NotFound gives
            // Stopped.
            LicenseManagerStatus = licenseManagerStatus == ServiceStatus.NotFound ? ServiceStatus.NotFound : runningStatus == 0 ? ServiceStatus.Stopped : runningStatus;

            // Results are collected in locals and copied to the properties only after the attempt.
            // A failed connection therefore shows empty values rather than stale ones.
            string hostName = string.Empty, address = string.Empty, version = string.Empty;
            var productLicenseInfoList = new List<ProductLicenseInfo>();
            try
            {
                // Every session is opened here and closed by Finally in the finally block, even
                // when an exception that is not caught below passes through.
                LicensingManager.Instance.Initialize(LocalManagerAddress);
                var serverInfo = LicensingManager.Instance.GetServerInfo();
                hostName = serverInfo.HostName;
                version = serverInfo.Version;

                // ToList enumerates the manager's features once. Without it, every product's
                // lookup would enumerate again and repeat the GetFeatureInfo calls.
                var rmsFeatureInfoList = EnumerateRMSFeatureInfo().ToList();
                foreach (var productInfo in ProductInfoList)
                {
                    // Each configured feature is matched by FeatureID against every manager
                    // feature of the same name. If the manager reports one name twice, that
                    // feature yields two state entries, and each entry also queries its clients.
                    var licenseStateInfoList = productInfo.Features
                        .SelectMany(f => rmsFeatureInfoList.Where(r => r.FeatureName == f.FeatureID).Select(r => CreateLicenseStateInfo(f, r)))
                        .ToList();
                    // Products with no matching feature on the manager are left out of the list.
                    if (licenseStateInfoList.Any())
                    {
                        productLicenseInfoList.Add(new ProductLicenseInfo(productInfo) { LicenseStateInfoList = licenseStateInfoList });
                    }
                }
                // Takes the first IPv4 address of the reported host, or empty if there is none.
                // Because this runs last, a SocketException here still keeps the host name,
                // version and licenses already gathered.
                address = Dns.GetHostAddresses(hostName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
            }
            catch (Exception exception) when (exception is LicensingException || exception is SocketException)
            {
                // ライセンスマネージャーに接続できなければ、取得できた情報だけを表示する
            }
            finally
            {
                // Closes the session on both success and failure.
                LicensingManager.Instance.Finally();
            }
            ManagerHostName = hostName;
            ManagerAddress = address;
            ManagerVersion = version;
            // The list is replaced rather than changed in place, so bindings see a new reference.
            ProductLicenseInfoList = productLicenseInfoList;

            // SCP ファイルがあればクラウド(エンタイトルメントIDはアクティベーションで保存したもの)、ライセンスがあればオンプレミス
            var scpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCPFileName);
            // An SCP file next to the executable means Cloud, whatever licenses exist. Without the
            // file, at least one product license gives OnPremise, and none gives NotSet.
            var isCloud = File.Exists(scpFilePath);
            DeploymentType = isCloud ? DeploymentType.Cloud : productLicenseInfoList.Any() ? DeploymentType.OnPremise : DeploymentType.NotSet;
            // The saved ID is shown only for Cloud with a non-empty value. Otherwise the value is
            // "-", which other code compares against.
            EntitlementID = isCloud && Setting("EntitlementID") != string.Empty ? Setting("EntitlementID") : "-";

            // All changed properties are announced together, after every one has been assigned.
            RaisePropertyChanged(() => LicenseManagerStatus, () => SCLAddOnStatus, () => ManagerHostName, () => ManagerAddress, () => ManagerVersion,
                () => ProductLicenseInfoList, () => DeploymentType, () => EntitlementID);
        }

        /// <summary>
        /// ライセンスマネージャーの機能を、終端を表す 210010 が返るまで番号順に列挙する
        /// </summary>
        private static IEnumerable<telsalia.licensing.data.FeatureInfo> EnumerateRMSFeatureInfo()
        {
            // Feature indexes start at 0 and go up one at a time. The sequence is lazy, so each
            // call is made only when the consumer asks for the next item.
            for (int index = 0; ; index++)
            {
                // The value is fetched inside try and returned outside it, because C# does not
                // allow yield return inside a try block that has a catch clause.
                telsalia.licensing.data.FeatureInfo rmsFeatureInfo;
                try
                {
                    rmsFeatureInfo = LicensingManager.Instance.GetFeatureInfo(index);
                }
                catch (LicensingException exception) when (exception.Status == NoMoreInfoStatus)
                {
                    // Only the end-of-list status stops the sequence. Any other LicensingException
                    // reaches UpdateStatus, which catches it there.
                    yield break;
                }
                yield return rmsFeatureInfo;
            }
        }

        /// <summary>
        /// 機能のライセンス状態と、その機能を使用中のクライアント
        /// </summary>
        private static LicenseStateInfo CreateLicenseStateInfo(FeatureInfo featureInfo, telsalia.licensing.data.FeatureInfo rmsFeatureInfo)
        {
            var licenseStateInfo = new LicenseStateInfo(featureInfo, rmsFeatureInfo);
            try
            {
                for (int index = 0; ; index++)
                {
                    // Clients are fetched by index, starting at 0, until any LicensingException.
                    // Clients added before that exception stay in the list.
                    licenseStateInfo.ClientInfoList.Add(new ClientInfo(LicensingManager.Instance.GetClientInfo(index, rmsFeatureInfo.FeatureName, rmsFeatureInfo.FeatureVersion)));
                }
            }
            catch (LicensingException)
            {
                // クライアントの終端
            }
            return licenseStateInfo;
        }

        /// <summary>
        /// Running and Paused map to themselves; every other state, including pending ones, maps to
        /// Stopped. InvalidOperationException, which is raised for a service that does not exist,
        /// gives NotFound.
        /// </summary>
        private static ServiceStatus GetServiceStatus(string serviceName)
        {
            try
            {
                using (var controller = new ServiceController(serviceName))
                {
                    switch (controller.Status)
                    {
                        case ServiceControllerStatus.Running:
                            return ServiceStatus.Running;
                        case ServiceControllerStatus.Paused:
                            return ServiceStatus.Paused;
                        default:
                            return ServiceStatus.Stopped;
                    }
                }
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is NotImplementedException)
            {
                // サービスが登録されていない(サービス制御のない環境も含む)
                return ServiceStatus.NotFound;
            }
        }

        /// <summary>
        /// ライセンスマネージャー、クラウドアドオンの順にサービスを開始する
        /// </summary>
        public Task<bool> StartServiceAsync()
        {
            // The manager starts before the add-on.
            return ControlServiceAsync(ServiceControllerStatus.Running, LicenseManagerServiceName, SCLAddOnServiceName);
        }

        /// <summary>
        /// クラウドアドオン、ライセンスマネージャーの順にサービスを停止する
        /// </summary>
        /// <returns>停止できなければ false</returns>
        public Task<bool> StopServiceAsync()
        {
            // The order is the reverse of starting: the add-on stops first.
            return ControlServiceAsync(ServiceControllerStatus.Stopped, SCLAddOnServiceName, LicenseManagerServiceName);
        }

        /// <summary>
        /// 登録されているサービスを指定の状態にし、状態を取得し直す
        /// </summary>
        private async Task<bool> ControlServiceAsync(ServiceControllerStatus status, params string[] serviceNames)
        {
            // Runs on the thread pool because WaitForStatus blocks for up to the timeout.
            var result = await Task.Run(() =>
            {
                try
                {
                    // Where is lazy, so each service's existence is checked just before it is
                    // controlled and missing services are skipped. If both are missing, nothing
                    // happens and the result is true.
                    foreach (var serviceName in serviceNames.Where(s => GetServiceStatus(s) != ServiceStatus.NotFound))
                    {
                        using (var controller = new ServiceController(serviceName))
                        {
                            // A service already in the target state needs no command.
                            if (controller.Status == status)
                            {
                                continue;
                            }
                            if (status == ServiceControllerStatus.Running)
                            {
                                controller.Start();
                            }
                            else
                            {
                                controller.Stop();
                            }
                            // Waits up to 30 seconds. A timeout throws, which stops the loop, so
                            // later services are not handled and the result is false.
                            controller.WaitForStatus(status, ServiceTimeout);
                        }
                    }
                    return true;
                }
                catch (Exception exception) when (exception is InvalidOperationException || exception is System.ServiceProcess.TimeoutException)
                {
                    // A failed start or stop still falls through to the refresh below.
                    return false;
                }
            });
            // The snapshot is refreshed whatever the outcome, so the shown status matches the real
            // services.
            await UpdateStatusAsync();
            return result;
        }

        /// <summary>
        /// SCP サービスモジュールを実行して終了を待つ
        /// </summary>
        /// <param name="command">コマンド(-installstart、-fr、-restart、-remove など)</param>
        /// <param name="argument">コマンドに続ける引数。null なら付けない</param>
        /// <returns>終了コード。モジュールを実行できなければ -1</returns>
        public int RunSCPServiceModule(string command, string argument = null)
        {
            // The module must sit in the application base folder. With a null argument only the
            // command is passed; otherwise the command and argument are joined by one space.
            var startInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCPServiceModuleName), argument == null ? command : command + " " + argument)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    // Blocks the calling thread until the module exits.
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Win32Exception)
            {
                // A start failure, such as a missing module file, is reported as -1 instead of an
                // exit code.
                return -1;
            }
        }

        public void SetSuspendedFlag()
        {
            // Written to the file at once, so IsSuspended reads true after a restart.
            Save("IsSuspended", bool.TrueString);
        }

        public void ClearSuspendedFlag()
        {
            Save("IsSuspended", bool.FalseString);
        }

        /// <summary>
        /// クラウドのアクティベーションに成功したエンタイトルメントIDを保存する
        /// </summary>
        public void SaveEntitlementID(string entitlementID)
        {
            // UpdateStatus reads this key for cloud deployments. The EntitlementID property
            // changes only at the next refresh.
            Save("EntitlementID", entitlementID);
        }

        public void SaveProxySetting()
        {
            // Serializes the current ProxySetting object, including any changes callers made to
            // it.
            Save("ProxySetting", JsonSerializer.Serialize(ProxySetting));
        }

        public void SaveActivationSetting()
        {
            // Each of the three calls writes the whole configuration file.
            Save("FingerprintFriendlyName", ActivationSetting.FingerprintFriendlyName);
            Save("Logging", ActivationSetting.LoggingSetting.Logging.ToString());
            Save("LogLevel", ActivationSetting.LoggingSetting.LogLevel.ToString());
        }

        private string Setting(string key)
        {
            // The key must exist, because a missing key has no entry whose Value can be read.
            return _configuration.AppSettings.Settings[key].Value;
        }

        private void Save(string key, string value)
        {
            // Only existing keys can be changed; no key is added here.
            _configuration.AppSettings.Settings[key].Value = value;
            // Saves the whole configuration on every call.
            _configuration.Save();
        }

        #endregion メソッド
    }
}
