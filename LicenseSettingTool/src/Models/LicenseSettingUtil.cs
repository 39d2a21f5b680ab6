/*
 * Manages the license files kept in each product's install folder: SCP configuration files for
 * cloud activation, the authentication config file and the license file. SaveSCPFile writes an SCP
 * file naming the activation server, proxy, fingerprint name and one customer, and the enumerate
 * methods read such files back across all products. CancelLeaseAsync combines these, writing a
 * temporary SCP file per customer ID to cancel each lease through LicensingManager before clearing
 * the product files. CollectStandaloneLicenseAsync and DeployStandaloneLicense form a pair that
 * gathers every standalone product's license lines into one file and later spreads them back by
 * feature ID.
 */
#nullable enable

using NAZCA5.License.Models;
using System.Linq;
using System.IO;
using telsalia.licensing;
using System;
using System.Collections.Generic;
using telsalia.licgen.xml;
using gs.util;
using NAZCA5.License.Models.Enums;
using fenrotia.licgen;
using System.Threading.Tasks;

namespace LicenseSettingTool.Models
{
    internal static class LicenseSettingUtil
    {
        /// <summary>
        /// SCPファイルの保存
        /// </summary>
        /// <param name="scpFilePath">SCPファイルパス</param>
        /// <param name="ypsAddress">アクティベーションサーバアドレス</param>
        /// <param name="proxySetting">プロキシ設定情報</param>
        /// <param name="activationSetting">アクティベーション設定情報</param>
        /// <param name="productLicenseInfoList">製品とライセンスの情報</param>
        public static void SaveSCPFile(string scpFilePath, string ypsAddress, ProxySetting proxySetting, ActivationSetting activationSetting, IEnumerable<ProductLicenseInfo> productLicenseInfoList)
        {
            #region 顧客情報

            // The customer ID is the first non-empty CustomerID among the entries, or null when
            // none has one; all entries share this single customer.
            var customer = new Customer
            {
                ID = productLicenseInfoList.Select(p => p.CustomerID).Where(id => !string.IsNullOrEmpty(id)).FirstOrDefault()
            };
            // One product key is added per entry, in order and unfiltered, so empty or repeated
            // PackageIDs are written as given.
            customer.ProductKeys.AddRange(productLicenseInfoList.Select(p => new ProductKey { PKID = p.PackageID }));

            #endregion 顧客情報

            #region コンフィグファイル書き込み

            var scpConfiguration = new SCPConfiguration()
            {
                YPSaddress = (XmlString)$"https://{ypsAddress}/YPServer/",
                FingerprintFriendlyName = activationSetting.FingerprintFriendlyNameXml,
                ProxySettings = proxySetting,
            };
            scpConfiguration.CustomerList.Add(customer);
            scpConfiguration.Save(scpFilePath);

            #endregion コンフィグファイル書き込み
        }

        /// <summary>
        /// SCPファイルの保存
        /// </summary>
        /// <param name="scpFilePath">SCPファイルパス</param>
        /// <param name="ypsAddress">アクティベーションサーバアドレス</param>
        /// <param name="proxySetting">プロキシ設定情報</param>
        /// <param name="activationSetting">アクティベーション設定情報</param>
        /// <param name="customerID">顧客ID</param>
        /// <param name="pkid">プロダクトキーID</param>
        public static void SaveSCPFile(string scpFilePath, string ypsAddress, ProxySetting proxySetting, ActivationSetting activationSetting, string customerID, string? pkid = null)
        {
            #region 顧客情報

            var customer = new Customer
            {
                ID = customerID
            };

            // A product key is added only when pkid has visible characters, so the default null
            // call writes a customer with an ID and no keys, which is how CancelLeaseAsync uses
            // it.
            if (!string.IsNullOrWhiteSpace(pkid))
            {
                customer.ProductKeys.Add(new ProductKey { PKID = pkid });
            }

            #endregion 顧客情報

            #region コンフィグファイル書き込み

            var scpConfiguration = new SCPConfiguration()
            {
                YPSaddress = (XmlString)$"https://{ypsAddress}/YPServer/",
                FingerprintFriendlyName = activationSetting.FingerprintFriendlyNameXml,
                ProxySettings = proxySetting,
            };
            scpConfiguration.CustomerList.Add(customer);
            scpConfiguration.Save(scpFilePath);

            #endregion コンフィグファイル書き込み
        }
        /// <summary>
        /// SCPファイルから顧客IDを列挙
        /// </summary>
        /// <param name="productInfoList">製品リスト</param>
        /// <param name="scpFileName">SCPファイル名</param>
        /// <returns>SCPファイルから取得した顧客ID</returns>
        public static IEnumerable<string> EnumerateCustomerIDFromSCPFile(IEnumerable<ProductInfo> productInfoList, string scpFileName)
        {
            // Flattens the customer lists of every readable SCP file and removes duplicate IDs, so
            // a customer shared by several products appears once.
            return EnumerateSCPConfiguration(productInfoList, scpFileName).SelectMany(s => s.CustomerList).Select(c => c.ID).Distinct();
        }

        /// <summary>
        /// SCPファイルからフィンガープリント名を列挙
        /// </summary>
        /// <param name="productInfoList">製品リスト</param>
        /// <param name="scpFileName">SCPファイル名</param>
        /// <returns>SCPファイルから取得したフィンガープリント名</returns>
        public static IEnumerable<string> EnumerateFingerprintFriendlyNameFromSCPFile(IEnumerable<ProductInfo> productInfoList, string scpFileName)
        {
            // Each file contributes its fingerprint friendly name converted to string; duplicates
            // across products collapse to one.
            return EnumerateSCPConfiguration(productInfoList, scpFileName).Select(s => (string)s.FingerprintFriendlyName!).Distinct();
        }

        /// <summary>
        /// Lazily yields the parsed SCP configuration of each product, touching the files only as
        /// the caller enumerates.
        /// </summary>
        public static IEnumerable<SCPConfiguration> EnumerateSCPConfiguration(IEnumerable<ProductInfo> productInfoList, string scpFileName)
        {
            foreach (var productInfo in productInfoList)
            {
                string authenticationConfigPath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.AuthenticationConfigName);
                // A product counts only when both its authentication config file and the named SCP
                // file exist in its install folder.
                if (!File.Exists(authenticationConfigPath)) continue;

                string scpFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, scpFileName);
                if (!File.Exists(scpFilePath)) continue;

                SCPConfiguration scpConfiguration;
                try
                {
                    scpConfiguration = SCPConfiguration.Load(scpFilePath);
                }
                catch
                {
                    // A file that fails to load is skipped rather than ending the enumeration.
                    continue;
                }

                yield return scpConfiguration;
            }
        }

        /// <summary>
        /// 顧客IDでライセンスを返却する
        /// </summary>
        /// <param name="productInfoList">製品リスト</param>
        /// <param name="scpFileName">SCPファイル名</param>
        /// <param name="ypsAddress">アクティベーションサーバアドレス</param>
        /// <param name="proxySetting">プロキシ設定情報</param>
        /// <param name="activationSetting">アクティベーション設定情報</param>
        public async static Task CancelLeaseAsync(IEnumerable<ProductInfo> productInfoList, string scpFileName, string ypsAddress, ProxySetting proxySetting, ActivationSetting activationSetting)
        {
            // Both paths point into the application's own base directory, not a product folder;
            // the license manager is started there against a temporary SCP file built for one
            // customer at a time.
            string licenseFilePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.LicenseFileName));
            string scpFilePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, scpFileName));
            // For each distinct customer ID the loop rewrites the temporary SCP file with only
            // that ID, then asks the manager to cancel the lease.
            foreach (string customerID in EnumerateCustomerIDFromSCPFile(productInfoList, scpFileName))
            {
                SaveSCPFile(scpFilePath, ypsAddress, proxySetting, activationSetting, customerID);
                try
                {
                    LicensingManager.Instance.Initialize("no-net", licenseFilePath);
                    await LicensingManager.Instance.CancelLeaseAsync();
                }
                catch (LicensingException ex)
                {
                    // Status 1071 is passed over so the loop moves on to the next customer; any
                    // other status leaves the method at once, so DeleteCloudLeaseFile is not
                    // reached.
                    if (ex.Status != 1071)
                    {
                        throw ex;
                    }
                    continue;
                }
                finally
                {
                    // Runs after every attempt, including skipped and rethrown ones, so the
                    // manager is released and the temporary SCP file removed before the next
                    // customer is written.
                    LicensingManager.Instance.Finally();
                    File.Delete(scpFilePath);
                }
            }
            //ローカル一時ライセンスファイルの削除
            DeleteCloudLeaseFile(productInfoList, scpFileName);
        }

        /// <summary>
        /// ローカル一時ライセンスファイルの削除
        /// </summary>
        /// <param name="productInfoList">製品リスト</param>
        /// <param name="scpFileName">SCPファイル名</param>
        public static void DeleteCloudLeaseFile(IEnumerable<ProductInfo> productInfoList, string scpFileName)
        {
            // Clears only products that have both an authentication config and an SCP file;
            // products with a config but no SCP file, the ones CollectStandaloneLicenseAsync
            // handles, are left alone.
            foreach (var productInfo in productInfoList)
            {
                string authenticationConfigPath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.AuthenticationConfigName);
                if (!File.Exists(authenticationConfigPath)) continue;

                string scpFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, scpFileName);
                if (!File.Exists(scpFilePath)) continue;

                File.Delete(authenticationConfigPath);
                File.Delete(scpFilePath);

                // The license file is removed only after the config and SCP deletions succeed; a
                // delete that throws stops the remaining products.
                string licenseFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.LicenseFileName);
                if (File.Exists(licenseFilePath))
                {
                    File.Delete(licenseFilePath);
                }
            }
        }

        /// <summary>
        /// スタンドアロンライセンスを集約する
        /// </summary>
        /// <param name="licensePath">license.txtのパス</param>
        /// <param name="productInfoList">製品リスト</param>
        /// <param name="scpFileName">SCP Filename</param>
        public async static Task CollectStandaloneLicenseAsync(string licensePath, IEnumerable<ProductInfo> productInfoList, string scpFileName)
        {
            // A StreamWriter given only a path creates or overwrites the file, so earlier content
            // of licensePath is replaced by this run's lines.
            using var writer = new StreamWriter(licensePath);
            foreach (var productInfo in productInfoList)
            {
                string configPath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.AuthenticationConfigName);
                if (!File.Exists(configPath)) continue;

                string scpFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, scpFileName);
                // The reverse of the cloud checks: products that have an SCP file are skipped, so
                // only products with a config and no SCP file are considered.
                if (File.Exists(scpFilePath)) continue;

                AuthenticationConfig authenticationConfig;
                try
                {
                    authenticationConfig = AuthenticationConfig.Load(configPath);
                }
                catch
                {
                    // An unreadable config skips the product and leaves its files in place.
                    continue;
                }

                // Only standalone products are gathered; their license file's lines are appended
                // verbatim to the combined file in product order.
                if (authenticationConfig.LicenseType == ELicenseType.Standalone)
                {
                    string licenseFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.LicenseFileName);
                    if (File.Exists(licenseFilePath))
                    {
                        using (var reader = new StreamReader(licenseFilePath))
                        {
                            string? line;
                            while ((line = await reader.ReadLineAsync()) != null)
                            {
                                await writer.WriteLineAsync(line);
                            }
                        }
                        // The product's license file and config are deleted only when a license
                        // file was copied; a standalone config without a license file stays.
                        File.Delete(licenseFilePath);
                        File.Delete(configPath);
                    }
                }
            }
        }

        public async static Task DeployStandaloneLicense(string licensePath, IEnumerable<ProductInfo> productInfoList)
        {
            // The combined file is parsed once on a worker thread and buffered into a list so
            // every product filters the same results.
            var licenseFileResult = await Task.Run(() => SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(licensePath).ToList());
            foreach (var productInfo in productInfoList)
            {
                // A license matches a product when its FeatureID with the text "Trial-" removed
                // equals one of the product's feature IDs; e.g. "Trial-F1" and "F1" both match
                // feature F1, and one license can be written for several products.
                var licenses = await Task.Run(() => licenseFileResult.Where(l => productInfo.Features.Any(f => f.FeatureID == l.FeatureID.Replace("Trial-", ""))).Select(l => l.LicenseString).ToList());
                // Products with no matching license get neither a license file nor a config.
                if (licenses.Count > 0)
                {
                    string licenseFilePath = Path.GetFullPath(Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.LicenseFileName));
                    using (var writer = new StreamWriter(licenseFilePath))
                    {
                        foreach (var license in licenses)
                        {
                            await writer.WriteLineAsync(license);
                        }
                    }
                    // AuthenticationConfigファイルを書き出し
                    string configPath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.AuthenticationConfigName);
                    // Writes a standalone config with manager address "no-net" beside the license
                    // file, the kind of config CollectStandaloneLicenseAsync looks for.
                    new AuthenticationConfig
                    {
                        LicenseType = ELicenseType.Standalone,
                        ManagerAddress = "no-net",
                    }.Save(configPath);
                }
            }
        }

        /// <summary>
        /// Deletes the authentication config, SCP and license file in one product folder, each in
        /// its own try so one failure does not stop the others; returns false if any delete threw,
        /// while missing files count as success.
        /// </summary>
        public static bool DeleteProductLicenseInfo(string productDirectory)
        {
            bool result = true;
            string configFilePath = Path.Combine(productDirectory, AppSetting.AuthenticationConfigName);
            try
            {
                if (File.Exists(configFilePath))
                {
                    File.Delete(configFilePath);
                }
            }
            catch
            {
                result = false;
            }
            // The SCP name comes from the AppSetting instance here instead of a parameter, unlike
            // the other methods in this class.
            string scpFilePath = Path.Combine(productDirectory, AppSetting.Instance.SCPFileName);
            try
            {
                if (File.Exists(scpFilePath))
                {
                    File.Delete(scpFilePath);
                }
            }
            catch
            {
                result = false;
            }
            string licenseFilePath = Path.Combine(productDirectory, AppSetting.LicenseFileName);
            try
            {
                if (File.Exists(licenseFilePath))
                {
                    File.Delete(licenseFilePath);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
