/*
 * Wraps single operations on the licence manager: reading its lock code, installing a permission
 * ticket to get a revocation ticket, uninstalling expired licences and returning a cloud lease.
 * Every method opens the shared LicensingManager singleton with Initialize and releases it with
 * Finally in a finally block, so these calls must not overlap with each other or with other code
 * that uses the same instance.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NAZCA5.License.Models.Enums;
using telsalia.licensing;
using telsalia.licensing.enums;

namespace LicenseManagerTool.Models
{
    /// <summary>
    /// ライセンスマネージャーへの問い合わせと操作をまとめたユーティリティ。
    /// </summary>
    internal class SentinelLicenseUtil
    {
        /// <summary>
        /// ライセンスマネージャーのロックコードを取得します。取得に失敗した場合は空文字列を返します。
        /// </summary>
        /// <param name="managerAddress">ライセンスマネージャーのアドレス。</param>
        /// <returns>ロックコード。</returns>
        public static string GetLockCode(string managerAddress)
        {
            try
            {
                // Only LicensingException becomes the empty string; any other exception still runs
                // Finally and then reaches the caller.
                LicensingManager.Instance.Initialize(managerAddress);
                return LicensingManager.Instance.GetLockCodeInfo(ELockSelector.ALL).Value;
            }
            catch (LicensingException)
            {
                return string.Empty;
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }

        /// <summary>
        /// パーミッションチケットをライセンスマネージャーに取り込み、返された失効チケットをファイルに書き出します。
        /// </summary>
        /// <param name="permissionTicketPath">パーミッションチケットのパス。</param>
        /// <param name="revocationTicketPath">失効チケットの出力先パス。</param>
        /// <param name="managerAddress">ライセンスマネージャーのアドレス。</param>
        public static async Task RevokeAsync(string permissionTicketPath, string revocationTicketPath, string managerAddress)
        {
            // The ticket file is read before Initialize, so a missing or unreadable file throws
            // without touching the licence manager.
            var permissionTicket = File.ReadAllBytes(permissionTicketPath);
            byte[] revocationTicket;
            try
            {
                LicensingManager.Instance.Initialize(managerAddress);
                revocationTicket = await Task.Run(() => LicensingManager.Instance.InstallPermissionTicket(permissionTicket));
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
            // This write runs only after Finally has run; if InstallPermissionTicket throws, no
            // output file is created.
            File.WriteAllBytes(revocationTicketPath, revocationTicket);
        }

        /// <summary>
        /// 期限切れのライセンスを、そのハッシュを問い合わせてライセンスマネージャーからアンインストールします。
        /// </summary>
        public static async Task UninstallExpiredLicenseAsync()
        {
            try
            {
                LicensingManager.Instance.Initialize(AppSetting.Instance.ManagerAddress);
                // Expired states come from the product list cached in AppSetting, not from a fresh
                // query. Each licence hash is looked up by feature ID and version with index 0,
                // and the licences are uninstalled one at a time.
                foreach (var licenseStateInfo in AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Where(l => l.LicenseState == ELicenseState.Expired))
                {
                    await Task.Run(() => LicensingManager.Instance.UninstallLicense(
                        LicensingManager.Instance.GetLicenseInfo(licenseStateInfo.FeatureID, licenseStateInfo.FeatureVersion, 0).LicenseHash));
                }
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }

        /// <summary>
        /// ライセンスマネージャーのクラウドライセンスのリースを返却します。
        /// </summary>
        /// <param name="managerAddress">ライセンスマネージャーのアドレス。</param>
        public static async Task CancelLeaseAsync(string managerAddress)
        {
            try
            {
                LicensingManager.Instance.Initialize(managerAddress);
                // Finally runs only after the awaited lease cancellation completes or throws.
                await LicensingManager.Instance.CancelLeaseAsync();
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }
    }
}
