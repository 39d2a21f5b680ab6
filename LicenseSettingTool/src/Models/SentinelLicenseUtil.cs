/*
 * Wraps the singleton LicensingManager for three jobs: reading the machine's lock code, listing
 * floating license state for each product from a server address, and installing a permission
 * ticket to produce a revocation ticket. Each operation calls Initialize first and Finally
 * afterwards on that one shared manager. Feature listing walks the manager's features by index and
 * maps each to a LicenseStateInfo with a manager state, falling back to access-error entries when
 * the list cannot be read.
 */
using telsalia.licensing;
using telsalia.licensing.enums;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace LicenseSettingTool.Models
{
    internal class SentinelLicenseUtil
    {
        /// <summary>
        /// Initializes with "no-net" and returns the lock code for all selectors; a
        /// LicensingException yields an empty string, and Finally runs in every case.
        /// </summary>
        public static string GetLockCode()
        {
            try
            {
                LicensingManager.Instance.Initialize("no-net");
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
        /// 与えられたアドレスからフローティングライセンスの情報を取得する。
        /// </summary>
        /// <returns>ライセンス情報。機能の取得に失敗したら通信エラー扱いのライセンス情報を代わりに返す、アドレスに接続できないなどの例外は throw する</returns>
        public static IEnumerable<ProductLicenseInfo> EnumerateFloatingProductLicenseInfo(string address, IEnumerable<ProductInfo> productInfoList)
        {
            // This is an iterator, so Initialize runs on the first MoveNext rather than at the
            // call, and a connection failure surfaces then, after the manager has been released.
            try
            {
                LicensingManager.Instance.Initialize(address);
            }
            catch (LicensingException ex)
            {
                LicensingManager.Instance.Finally();
                throw ex;
            }

            #region 内蔵版ライセンス情報取得

            //機能一覧もしくは機能の取得を失敗したときに通信エラー扱いの機能リストを代わりに返す
            var rmsFeatureInfoList = default(List<telsalia.licensing.data.FeatureInfo>);
            bool useDefault = false;
            try
            {
                // ToList sits inside the try so a failure partway through the index walk is
                // caught; features read before it are discarded, the list stays null and
                // useDefault is set.
                rmsFeatureInfoList = EnumerateRMSFeatureInfo().ToList();
            }
            catch (LicensingException)
            {
                useDefault = true;
            }

            #endregion 内蔵版ライセンス情報取得

            if (useDefault)
            {
                // Each product gets one entry listing all its features as access errors; a product
                // with no features produces nothing.
                foreach (var productInfo in productInfoList)
                {
                    var licenseStateInfoList = EnumerateCommunicationErrorLicenseStateInfo(productInfo).ToList();
                    if (licenseStateInfoList.Count > 0)
                    {
                        yield return new ProductLicenseInfo(productInfo) { LicenseStateInfoList = licenseStateInfoList };
                    }
                }
            }
            else if (rmsFeatureInfoList != null)
            {
                foreach (var productInfo in productInfoList)
                {
                    foreach (var featureInfo in productInfo.Features)
                    {
                        // Server features are matched by exact name to the feature ID, those with
                        // an empty version are dropped, and the rest are ordered by version
                        // compared as text.
                        var selectedLicenses = rmsFeatureInfoList.Where(rmsFeatureInfo => rmsFeatureInfo.FeatureName == featureInfo.FeatureID && rmsFeatureInfo.FeatureVersion != string.Empty).OrderBy(l => l.FeatureVersion);
                        // A feature missing on the server still yields an entry at the default
                        // version in Release state, so each configured feature appears at least
                        // once.
                        if (selectedLicenses.Count() == 0)
                        {
                            // 見つからない場合は既定バージョンで作ったインスタンスを解放状態で返す
                            var licenseStateInfo = new LicenseStateInfo(featureInfo)
                            {
                                FeatureVersion = FeatureInfo.DefaultFeatureVersion,
                                LicenseManagerState = ELicenseManagerState.Release,
                            };
                            yield return new ProductLicenseInfo(productInfo) { LicenseStateInfoList = { licenseStateInfo } };
                            continue;
                        }

                        // Each matching server feature becomes its own ProductLicenseInfo holding
                        // one LicenseStateInfo, so a product appears once per feature version
                        // rather than once overall.
                        foreach (var licenseStateInfo in selectedLicenses.Where(rmsFeatureInfo => rmsFeatureInfo.FeatureName == featureInfo.FeatureID).Select(rmsFeatureInfo => new LicenseStateInfo(featureInfo, rmsFeatureInfo)))
                        {
                            // A quantity of zero or less means nothing is held (Release);
                            // otherwise the state is Acquire unless the license reports Error,
                            // which gives Unknown.
                            if (licenseStateInfo.Quantity <= 0)
                            {
                                licenseStateInfo.LicenseManagerState = ELicenseManagerState.Release;
                            }
                            else if (licenseStateInfo.LicenseState != ELicenseState.Error)
                            {
                                licenseStateInfo.LicenseManagerState = ELicenseManagerState.Acquire;
                            }
                            else
                            {
                                licenseStateInfo.LicenseManagerState = ELicenseManagerState.Unknown;
                            }
                            yield return new ProductLicenseInfo(productInfo) { LicenseStateInfoList = { licenseStateInfo } };
                        }
                    }
                }
            }
            // Reached only after the caller has enumerated every item.
            LicensingManager.Instance.Finally();
        }

        /// <summary>
        /// Requests features at index 0, 1, 2 and so on, yielding each until the end-of-list
        /// status; any other status propagates to the caller's catch.
        /// </summary>
        private static IEnumerable<telsalia.licensing.data.FeatureInfo> EnumerateRMSFeatureInfo()
        {
            int index = 0;

            while (true)
            {
                telsalia.licensing.data.FeatureInfo rmsFeatureInfo;

                try
                {
                    rmsFeatureInfo = LicensingManager.Instance.GetFeatureInfo(index);
                }
                catch (LicensingException ex)
                {
                    // 配列インデックスが終端を表す 210010 が返ったら終了
                    if (ex.Status == 210010) break;

                    throw ex;
                }

                yield return rmsFeatureInfo;
                index++;
            }
        }

        /// <summary>
        /// 通信エラー状態のライセンス情報を列挙する
        /// </summary>
        private static IEnumerable<LicenseStateInfo> EnumerateCommunicationErrorLicenseStateInfo(ProductInfo productInfo)
        {
            // One access-error entry per configured feature, all at the default version.
            foreach (var featureInfo in productInfo.Features)
            {
                var licenseState = new LicenseStateInfo(featureInfo)
                {
                    FeatureVersion = FeatureInfo.DefaultFeatureVersion,
                    LicenseManagerState = ELicenseManagerState.AccessError,
                };
                yield return licenseState;
            }
        }

        public async static Task RevokeAsync(string permissionTicketPath, string revocationTicketPath)
        {
            string licenseFilePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.LicenseFileName));
            byte[] buffer;
            byte[] revocationTicket;
            // The whole permission ticket is read into a buffer sized from the file length.
            using (var stream = new FileStream(permissionTicketPath, FileMode.Open, FileAccess.Read))
            {
                var length = stream.Length;
                buffer = new byte[length];
                length = await stream.ReadAsync(buffer, 0, (int)length);
            }
            try
            {
                // The manager uses the license file in the application base directory, the same
                // path CancelLeaseAsync uses; installing the ticket returns the revocation ticket
                // bytes.
                LicensingManager.Instance.Initialize("no-net", licenseFilePath);
                revocationTicket = LicensingManager.Instance.InstallPermissionTicket(buffer);
            }
            catch (LicensingException ex)
            {
                throw ex;
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
            // Reached only when the install succeeded; FileMode.Create replaces any existing file
            // at revocationTicketPath.
            using (var stream = new FileStream(revocationTicketPath, FileMode.Create))
            {
                await stream.WriteAsync(revocationTicket, 0, revocationTicket.Length);
            }
        }
    }
}
