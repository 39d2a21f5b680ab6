/*
 * Holds one shared instance that reads the tool's settings from the executable's configuration
 * file and scans each configured product's install folder to rebuild license state. Initialize
 * must run first: it opens the configuration that every setting getter and Save use, deserializes
 * the proxy and product lists from JSON, keeps only products whose folder exists, then loads each
 * product's authentication config and license states and derives the deployment type and
 * entitlement ID. The save methods write single keys back to the file at once, and the
 * running-product check asks Windows for top-level windows by class name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using LicenseSettingTool.Properties;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.Models
{
    /// <summary>
    /// ツールの設定(構成ファイル)と、各製品のインストールフォルダから読み取った認証状態
    /// </summary>
    internal class AppSetting : NotificationObject
    {
        #region 定数

        /// <summary>認証設定ファイル名</summary>
        public const string AuthenticationConfigName = "AuthenticationConfig.xml";
        /// <summary>ライセンスファイル名</summary>
        public const string LicenseFileName = "lservrc";
        /// <summary>更新時のバックアップフォルダ名</summary>
        public const string BackupDirectoryName = "Backup";
        /// <summary>ライセンス確認プログラム名</summary>
        public const string CheckLicenseApplicationName = "CheckLicense.exe";

        #endregion 定数

        #region プロパティ

        /// <summary>
        /// Single shared instance; the private constructor leaves it unconfigured, so setting-based
        /// getters throw until Initialize has set _configuration.
        /// </summary>
        public static AppSetting Instance { get; } = new AppSetting();

        /// <summary>SCPファイル名(構成ファイルの設定)</summary>
        public string SCPFileName => Setting("SCPFileName");

        /// <summary>ライセンス認証サーバ(EMS)のホスト名</summary>
        public string EMSAddress => Setting("EMSAddress");

        /// <summary>アクティベーションサーバ(YPS)のホスト名</summary>
        public string YPSAddress => Setting("YPSAddress");

        /// <summary>
        /// Deserialized from the ProxySetting JSON in Initialize; edits stay in memory until
        /// SaveProxySetting writes them back.
        /// </summary>
        public ProxySetting ProxySetting { get; set; }

        /// <summary>
        /// Built in Initialize holding only FingerprintFriendlyName from configuration;
        /// SaveActivationSetting persists that one field.
        /// </summary>
        public ActivationSetting ActivationSetting { get; set; }

        /// <summary>インストールされている製品(インストールフォルダがある製品)</summary>
        public List<ProductInfo> ProductInfoList { get; private set; } = new List<ProductInfo>();

        /// <summary>
        /// License states per product, in ProductInfoList order; each Initialize replaces it with a
        /// new list.
        /// </summary>
        public List<ProductLicenseInfo> ProductLicenseInfoList { get; private set; } = new List<ProductLicenseInfo>();

        /// <summary>
        /// Holds the authentication config path and any loaded config, one entry per item of
        /// ProductInfoList.
        /// </summary>
        public List<AuthenticationInfo> AuthenticationInfoList { get; private set; } = new List<AuthenticationInfo>();

        /// <summary>
        /// Stays NotSet unless Initialize finds a non-floating product whose folder holds an
        /// authentication config next to an SCP file or a license file.
        /// </summary>
        public EDeploymentType DeploymentType { get; private set; } = EDeploymentType.NotSet;

        /// <summary>エンタイトルメントID。ない場合は "-"</summary>
        public string EntitlementID { get; private set; } = "-";

        /// <summary>
        /// True once Initialize has detected Cloud or OnPremise; installs with only floating
        /// products leave it false.
        /// </summary>
        public bool IsRevocationEnabled => DeploymentType != EDeploymentType.NotSet;

        /// <summary>
        /// True when at least one installed product enables floating settings; false for an empty
        /// list.
        /// </summary>
        public bool IsFloatingSettingEnabled => ProductInfoList.Any(p => p.IsFloatingSettingEnabled);

        /// <summary>ロックコード出力後の中断状態(再起動後も保持)</summary>
        public bool IsSuspended => bool.Parse(Setting("IsSuspended"));

        #endregion プロパティ

        /// <summary>
        /// Opened in Initialize and shared by Setting and Save, so all reads and writes go through
        /// this one configuration object.
        /// </summary>
        private Configuration _configuration;

        private AppSetting()
        { }

        #region メソッド

        /// <summary>
        /// 構成ファイルを読み込み、各製品のインストールフォルダから認証状態を作り直す
        /// </summary>
        /// <returns>設定を読み込めなければ false</returns>
        public bool Initialize()
        {
            // Any exception, such as a missing key, bad JSON or an unreadable file, makes this
            // return false without change notifications; properties assigned before the failure
            // keep their new values.
            try
            {
                // ConfigurationUserLevel.None opens the executable's own .config file rather than
                // a per-user file.
                _configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                ProxySetting = JsonSerializer.Deserialize<ProxySetting>(Setting("ProxySetting"));
                ActivationSetting = new ActivationSetting { FingerprintFriendlyName = Setting("FingerprintFriendlyName") };

                // インストールフォルダがある製品だけを管理する
                ProductInfoList = JsonSerializer.Deserialize<List<ProductInfo>>(Setting("ProductInfoList")).Where(p => Directory.Exists(Path.Combine(p.InstallDirectory, p.InstallLocation))).ToList();

                // Accumulated across products and published only after the loop, so a failed scan
                // never changes DeploymentType.
                var deploymentType = EDeploymentType.NotSet;
                AuthenticationInfoList = new List<AuthenticationInfo>();
                ProductLicenseInfoList = new List<ProductLicenseInfo>();
                foreach (var productInfo in ProductInfoList)
                {
                    // Same folder combination used to filter ProductInfoList, so this folder
                    // existed when filtered.
                    string productDirectory = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation);
                    var authenticationInfo = new AuthenticationInfo(productInfo) { ConfigPath = Path.Combine(productDirectory, AuthenticationConfigName) };
                    // Kept because the deployment-type checks below need it as well as the load.
                    bool hasConfig = File.Exists(authenticationInfo.ConfigPath);
                    if (hasConfig)
                    {
                        authenticationInfo.AuthenticationConfig = AuthenticationConfig.Load(authenticationInfo.ConfigPath);
                    }
                    AuthenticationInfoList.Add(authenticationInfo);

                    string licenseFilePath = Path.Combine(productDirectory, LicenseFileName);
                    var licenseStateInfoList = new List<LicenseStateInfo>();
                    // Floating products query the license manager at the configured address
                    // instead of reading a local file, and never affect the deployment type.
                    if (authenticationInfo.AuthenticationConfig.LicenseType == ELicenseType.Floating)
                    {
                        licenseStateInfoList = EnumerateFloatingLicenseStateInfo(authenticationInfo.AuthenticationConfig.ManagerAddress, productInfo).ToList();
                    }
                    else
                    {
                        if (File.Exists(licenseFilePath))
                        {
                            // Parsed only if the file exists, otherwise the list stays empty.
                            // Names are looked up across every product's features after Replace
                            // strips "Trial-" anywhere in the ID, e.g. "Trial-F1" matches F1;
                            // unmatched IDs get an empty name.
                            licenseStateInfoList = SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(licenseFilePath).ToList();
                            // 設定の機能IDには "Trial-" が付かないので、外してから機能名を引く
                            licenseStateInfoList.ForEach(l => l.FeatureName = ProductInfoList.SelectMany(p => p.Features)
                                .FirstOrDefault(f => f.FeatureID == l.FeatureID.Replace("Trial-", ""))?.FeatureName ?? string.Empty);
                        }
                        // クラウドは SCP ファイル、オンプレミスはライセンスファイルが認証設定と並んでいる
                        if (hasConfig && File.Exists(Path.Combine(productDirectory, SCPFileName)))
                        {
                            // Set regardless of earlier results, so Cloud wins: a product with
                            // license file then one with SCP file gives Cloud, and so does the
                            // reverse order.
                            deploymentType = EDeploymentType.Cloud;
                        }
                        else if (hasConfig && File.Exists(licenseFilePath) && deploymentType == EDeploymentType.NotSet)
                        {
                            // Applied only while still NotSet, so it never overwrites Cloud found
                            // for an earlier product.
                            deploymentType = EDeploymentType.OnPremise;
                        }
                    }
                    // Added even with an empty state list, keeping this list parallel to
                    // ProductInfoList and AuthenticationInfoList.
                    ProductLicenseInfoList.Add(new ProductLicenseInfo(productInfo) { LicenseStateInfoList = licenseStateInfoList });
                }
                DeploymentType = deploymentType;
                // First non-empty ID in product order; e.g. IDs null, "" and "E1" give "E1", and
                // no ID at all gives "-".
                EntitlementID = ProductLicenseInfoList.Select(p => p.EntitlementID).FirstOrDefault(id => !string.IsNullOrEmpty(id)) ?? "-";
            }
            catch (Exception)
            {
                return false;
            }
            // Reached only on success; bindings need notifying because the lists were replaced by
            // new instances, not changed in place.
            RaisePropertyChanged(() => ProductInfoList, () => ProductLicenseInfoList, () => AuthenticationInfoList, () => DeploymentType, () => EntitlementID);
            return true;
        }

        /// <summary>
        /// フローティングライセンスの情報。ライセンスサーバに接続できなければ通信エラーの行にする
        /// </summary>
        private static IEnumerable<LicenseStateInfo> EnumerateFloatingLicenseStateInfo(string managerAddress, ProductInfo productInfo)
        {
            try
            {
                // ToList forces the query here, inside the try, so a licensing exception thrown
                // during enumeration is caught by this method rather than in the caller.
                return SentinelLicenseUtil.EnumerateFloatingProductLicenseInfo(managerAddress, new[] { productInfo }).SelectMany(p => p.LicenseStateInfoList).ToList();
            }
            catch (telsalia.licensing.LicensingException)
            {
                // One AccessError row per configured feature, so every feature is still listed;
                // other exception types propagate and make Initialize return false.
                return productInfo.Features.Select(f => new LicenseStateInfo(f) { LicenseManagerState = ELicenseManagerState.AccessError });
            }
        }

        /// <summary>
        /// Persists at once through Save; IsSuspended reads it back with bool.Parse, which accepts
        /// the written "True".
        /// </summary>
        public void SetSuspendedFlag()
        {
            Save("IsSuspended", bool.TrueString);
        }

        /// <summary>
        /// Counterpart of SetSuspendedFlag, writing "False" and saving immediately.
        /// </summary>
        public void ClearSuspendedFlag()
        {
            Save("IsSuspended", bool.FalseString);
        }

        /// <summary>
        /// Serializes the current in-memory ProxySetting to JSON, the same format Initialize
        /// deserializes.
        /// </summary>
        public void SaveProxySetting()
        {
            Save("ProxySetting", JsonSerializer.Serialize(ProxySetting));
        }

        /// <summary>
        /// Persists only the friendly name; no other ActivationSetting member is stored.
        /// </summary>
        public void SaveActivationSetting()
        {
            Save("FingerprintFriendlyName", ActivationSetting.FingerprintFriendlyName);
        }

        /// <summary>
        /// 起動中の製品があればその製品名を並べたメッセージ、なければ空文字列
        /// </summary>
        public string GetRunningApplicationErrorMessage()
        {
            // FindWindow with a null window name matches any top-level window of the product's
            // class; IntPtr.Zero means none is open.
            var runningProductNames = ProductInfoList.Where(p => FindWindow(p.WindowClassName, null) != IntPtr.Zero).Select(p => p.ProductName).ToList();
            if (!runningProductNames.Any())
            {
                return string.Empty;
            }
            // Running product names go into the resource format one per line, e.g. two running
            // products yield both names on separate lines.
            return string.Format(Resources.RunningApplicationErrorMsg, string.Join(Environment.NewLine, runningProductNames));
        }

        private string Setting(string key)
        {
            // Needs Initialize first and an existing key; a missing key gives null from the
            // indexer, so reading Value throws.
            return _configuration.AppSettings.Settings[key].Value;
        }

        /// <summary>
        /// Changes one existing key and saves the whole configuration file on every call.
        /// </summary>
        private void Save(string key, string value)
        {
            _configuration.AppSettings.Settings[key].Value = value;
            _configuration.Save();
        }

        /// <summary>
        /// Unicode character set so product class names are passed as UTF-16 strings.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        #endregion メソッド
    }
}
