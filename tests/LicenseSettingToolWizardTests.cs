/*
 * These tests exercise the utilities behind the license wizards against product folders that they
 * build themselves. Which of a product's files exist decides how the code under test treats that
 * product. The files are its authentication config, its SCP file and its license file. MakeProduct
 * writes only the files a test asks for, and PathOf finds each one inside the product's folder.
 * Tests that reach the licensing runtime expect its refusal to come back as a LicensingException
 * with the runtime's status unchanged, and they check that no files were written or removed along
 * the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// The Models that the activation, trial, update and revocation wizards call, on product
    /// folders made in a temporary folder. Tests that reach the LicensingManager singleton share
    /// its collection so that they never run at once.
    /// </summary>
    [Collection("LicensingManager.Instance")]
    public class LicenseSettingToolWizardTests : IDisposable
    {
        /// <summary>
        /// The same name is passed to every utility that looks for SCP files, so the files the
        /// tests write are the ones the code looks for.
        /// </summary>
        private const string SCPFileName = "scp.xml";

        /// <summary>
        /// xUnit makes a new instance for each test, and the "N" Guid format gives 32 hex digits
        /// with no hyphens, so each test gets its own empty root folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "LicenseSettingToolWizardTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A test that fails before anything is written leaves no folder, so the existence
            // check keeps Dispose from throwing.
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        /// <summary>
        /// A product installed in its own folder under the test root, with one feature, and the
        /// given activation files written there.
        /// </summary>
        private ProductInfo MakeProduct(string name, ELicenseType? configType, string scpCustomerID = null, params string[] licenseLines)
        {
            // Names are reused across tests, but each test has its own root, so CAD in one test
            // never sees files from another.
            var product = new ProductInfo { ProductName = name, InstallLocation = Path.Combine(_root, name) };
            product.Features.Add(new FeatureInfo { FeatureID = name + "_F1", FeatureName = name + " F1" });
            Directory.CreateDirectory(product.InstallLocation);
            if (configType.HasValue)
            {
                // The config is written only when a license type is given, so passing null makes a
                // product that the utilities treat as having no config.
                new AuthenticationConfig { LicenseType = configType.Value, ManagerAddress = "no-net" }.Save(PathOf(product, AppSetting.AuthenticationConfigName));
            }
            if (scpCustomerID != null)
            {
                // The SCP file holds a single customer ID. The collection, deletion and
                // cancellation tests use whether this file exists to tell products apart.
                LicenseSettingUtil.SaveSCPFile(PathOf(product, SCPFileName), "yps.example", new ProxySetting(), new ActivationSetting(), scpCustomerID);
            }
            // The license lines come after the optional customer ID, so callers pass null for the
            // ID explicitly when they want lines but no SCP file.
            if (licenseLines.Length > 0)
            {
                File.WriteAllLines(PathOf(product, AppSetting.LicenseFileName), licenseLines);
            }
            return product;
        }

        /// <summary>
        /// InstallLocation is an absolute path under the test root, and Path.Combine drops every
        /// part before a rooted one, so the result is always inside the folder MakeProduct created.
        /// </summary>
        private static string PathOf(ProductInfo product, string fileName)
        {
            return Path.Combine(product.InstallDirectory, product.InstallLocation, fileName);
        }

        [Fact]
        public void EnumerateLicenseStateInfoFromFile_DecoderRefusesEveryLine_YieldsNothing()
        {
            // The file is read directly, so no config or SCP file is needed. Each line fails to
            // decode and is skipped rather than thrown, which leaves an empty sequence.
            var product = MakeProduct("CAD", null, null, "ABCD|EFGH|IJKL", "MNOP|QRST|UVWX");

            var licenses = SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(PathOf(product, AppSetting.LicenseFileName)).ToList();

            Assert.Empty(licenses);
        }

        [Fact]
        public void SaveSCPFile_ReadBackByLoadAndCustomerEnumeration()
        {
            // The first product has no CustomerID. The saved file still holds a single customer,
            // C1, with the package keys of both products in their given order.
            var product = MakeProduct("CAD", ELicenseType.ServerBased);
            var productLicenseInfos = new[]
            {
                new ProductLicenseInfo(product) { PackageID = "PK1" },
                new ProductLicenseInfo(product) { CustomerID = "C1", PackageID = "PK2" },
            };

            LicenseSettingUtil.SaveSCPFile(PathOf(product, SCPFileName), "yps.example", new ProxySetting(), new ActivationSetting { FingerprintFriendlyName = "PC01" }, productLicenseInfos);

            var scp = SCPConfiguration.Load(PathOf(product, SCPFileName));
            Assert.Equal("https://yps.example/YPServer/", (string)scp.YPSaddress);
            Assert.Equal("PC01", (string)scp.FingerprintFriendlyName);
            Assert.Equal("C1", Assert.Single(scp.CustomerList).ID);
            Assert.Equal(new[] { "PK1", "PK2" }, scp.CustomerList[0].ProductKeys.Select(k => k.PKID));
            // Reading the file back through the product list gives the same single customer, which
            // checks that the saver and the reader agree on the layout.
            Assert.Equal(new[] { "C1" }, LicenseSettingUtil.EnumerateCustomerIDFromSCPFile(new[] { product }, SCPFileName));
        }

        [Fact]
        public void EnumerateCustomerIDFromSCPFile_SkipsProductsWithoutConfigAndBadFiles_Deduplicates()
        {
            // CAD and Mill both name C1 and give it once. Lathe names C2 but has no config, so it
            // is skipped. Wire has a config, but its SCP file is not XML.
            var products = new List<ProductInfo>
            {
                MakeProduct("CAD", ELicenseType.ServerBased, "C1"),
                MakeProduct("Mill", ELicenseType.ServerBased, "C1"),
                MakeProduct("Lathe", null, "C2"),
                MakeProduct("Wire", ELicenseType.ServerBased),
            };
            // This overwrites Wire's SCP file so that parsing fails. The expected result shows
            // that the bad file is skipped and does not abort the enumeration.
            File.WriteAllText(PathOf(products[3], SCPFileName), "not xml");

            Assert.Equal(new[] { "C1" }, LicenseSettingUtil.EnumerateCustomerIDFromSCPFile(products, SCPFileName));
        }

        [Fact]
        public async Task CollectStandaloneLicense_TakesOnlyStandaloneProductsWithoutSCP_DeployWritesBackWhatTheDecoderReads()
        {
            var standalone = MakeProduct("CAD", ELicenseType.Standalone, null, "CAD-LINE-1", "CAD-LINE-2");
            var serverBased = MakeProduct("Mill", ELicenseType.ServerBased, null, "MILL-LINE");
            var cloud = MakeProduct("Lathe", ELicenseType.Standalone, "C1", "LATHE-LINE");
            var products = new[] { standalone, serverBased, cloud };
            // This is a file path, not a folder: the collected lines from every qualifying product
            // are written to it.
            var collected = Path.Combine(_root, "collected");

            // Only CAD qualifies. Mill has a server-based config, and Lathe has a standalone
            // config but also an SCP file.
            await LicenseSettingUtil.CollectStandaloneLicenseAsync(collected, products, SCPFileName);

            Assert.Equal(new[] { "CAD-LINE-1", "CAD-LINE-2" }, File.ReadAllLines(collected));
            // Collecting moves the lines out, so both the license file and the config of the
            // product it took them from are deleted.
            Assert.False(File.Exists(PathOf(standalone, AppSetting.LicenseFileName)));
            Assert.False(File.Exists(PathOf(standalone, AppSetting.AuthenticationConfigName)));
            Assert.True(File.Exists(PathOf(serverBased, AppSetting.LicenseFileName)));
            Assert.True(File.Exists(PathOf(cloud, AppSetting.LicenseFileName)));

            // The decoder stand-in refuses every line, so no product gets a license back and the
            // collected file keeps the lines.
            await LicenseSettingUtil.DeployStandaloneLicense(collected, products);

            Assert.False(File.Exists(PathOf(standalone, AppSetting.LicenseFileName)));
            Assert.Equal(new[] { "CAD-LINE-1", "CAD-LINE-2" }, File.ReadAllLines(collected));
        }

        [Fact]
        public async Task RevokeAsync_RuntimeRefusesThePermissionTicket_StatusReachesCallerAndNoTicketIsWritten()
        {
            // No product is made here, so the root has to be created before the ticket can be
            // written.
            Directory.CreateDirectory(_root);
            var permissionTicket = Path.Combine(_root, "pt01.xml");
            File.WriteAllText(permissionTicket, "<permissionTicket/>");
            var revocationTicket = Path.Combine(_root, "Revoke_pt01");

            // The runtime's refusal is not caught or translated on the way out, so its status code
            // reaches the caller as it is.
            var e = await Assert.ThrowsAsync<telsalia.licensing.LicensingException>(() => SentinelLicenseUtil.RevokeAsync(permissionTicket, revocationTicket));

            Assert.Equal(210018, e.Status);
            // A refused revocation must not leave a partial revocation ticket behind.
            Assert.False(File.Exists(revocationTicket));
        }

        [Fact]
        public async Task CancelLeaseAsync_RuntimeRefusesTheFirstCustomer_RefusalReachesCallerAndProductFilesStay()
        {
            // The two products name different customers. The expected status comes from the
            // refusal of the first one, so the second is never reached.
            var products = new[]
            {
                MakeProduct("CAD", ELicenseType.ServerBased, "C1"),
                MakeProduct("Mill", ELicenseType.ServerBased, "C2"),
            };

            var e = await Assert.ThrowsAsync<telsalia.licensing.LicensingException>(
                () => LicenseSettingUtil.CancelLeaseAsync(products, SCPFileName, "yps.example", new ProxySetting(), new ActivationSetting()));

            Assert.Equal(214109, e.Status);
            // After the failure, no SCP file may be left in the application's base directory.
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCPFileName)));
            // Both products keep their SCP files, so a refused cancellation changes nothing on
            // disk.
            Assert.All(products, p => Assert.True(File.Exists(PathOf(p, SCPFileName))));
        }

        [Fact]
        public void DeleteCloudLeaseFile_DeletesOnlyProductsWithConfigAndSCP()
        {
            // CAD has all three files, and all three go. Mill has a config and a license but no
            // SCP file, so its two files stay.
            var cloud = MakeProduct("CAD", ELicenseType.ServerBased, "C1", "CAD-LINE");
            var onPremise = MakeProduct("Mill", ELicenseType.Standalone, null, "MILL-LINE");

            LicenseSettingUtil.DeleteCloudLeaseFile(new[] { cloud, onPremise }, SCPFileName);

            Assert.Empty(Directory.GetFiles(cloud.InstallLocation));
            Assert.Equal(2, Directory.GetFiles(onPremise.InstallLocation).Length);
        }
    }
}
