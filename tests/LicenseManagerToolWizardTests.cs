/*
 * Calls the Models behind the activation and revocation wizards and behind expired-licence
 * removal, with a licensing runtime that refuses every licence. Each test gets a unique temporary
 * root that Dispose deletes. The failures surface as LicensingException with the runtime's status
 * codes: 210018, no server responsible, for revocation, and 210133, licence not found, for
 * uninstall. No output file is written when revocation is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LicenseManagerTool.Models;
using NAZCA5.License.Models;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// The Models that the activation and revocation wizards and the expired-licence removal
    /// call, against the licensing-runtime and decoder stand-ins. Tests that reach the
    /// LicensingManager singleton share its collection so that they never run at once.
    /// </summary>
    [Collection("LicensingManager.Instance")]
    public class LicenseManagerToolWizardTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "LicenseManagerToolWizardTests_" + Guid.NewGuid().ToString("N"));

        public LicenseManagerToolWizardTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void EnumerateLicenseStateInfoFromFile_DecoderRefusesEveryLine_YieldsNothing()
        {
            var path = Path.Combine(_root, "license.txt");
            // The empty middle line sits between two licence lines, and the decoder refuses both
            // of them.
            File.WriteAllLines(path, new[] { "ABCD|EFGH|IJKL", "", "MNOP|QRST|UVWX" });

            Assert.Empty(SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(path).ToList());
        }

        [Fact]
        public void GetLockCode_ManagerNotAnswering_ReturnsEmpty()
        {
            // The .invalid name never resolves, so no lock code can be fetched, and an empty
            // string comes back instead of an exception.
            Assert.Equal(string.Empty, SentinelLicenseUtil.GetLockCode("manager.invalid"));
        }

        [Fact]
        public async Task RevokeAsync_ManagerRefusesThePermissionTicket_WritesNoRevocationTicket()
        {
            var permissionTicket = Path.Combine(_root, "pt01.xml");
            var revocationTicket = Path.Combine(_root, "Revoke_pt01");
            // The ticket's bytes are arbitrary, because the manager refuses it before its content
            // matters.
            File.WriteAllBytes(permissionTicket, new byte[] { 1, 2, 3 });

            var e = await Assert.ThrowsAsync<telsalia.licensing.LicensingException>(
                () => SentinelLicenseUtil.RevokeAsync(permissionTicket, revocationTicket, "localhost"));

            // 210018 is the runtime's no-server-responsible code. The revocation ticket path must
            // stay absent.
            Assert.Equal(210018, e.Status);
            Assert.False(File.Exists(revocationTicket));
        }

        [Fact]
        public async Task UninstallExpiredLicenseAsync_ManagerHoldsNoSuchLicense_ThrowsItsStatus()
        {
            Assert.True(AppSetting.Instance.Initialize());
            // An expiry of one day ago makes this licence count as expired.
            var expired = new LicenseStateInfo(new FeatureInfo { FeatureID = "N5CAD" }) { FeatureVersion = "5.0", Quantity = 1, ExpiryTime = DateTime.Now.AddDays(-1) };
            var product = new ProductLicenseInfo(new ProductInfo { ProductName = "CAD" }) { LicenseStateInfoList = { expired } };
            // The product is added to the singleton list that UninstallExpiredLicenseAsync walks.
            // The finally block removes it so that later tests in the collection do not see it.
            AppSetting.Instance.ProductLicenseInfoList.Add(product);
            try
            {
                var e = await Assert.ThrowsAsync<telsalia.licensing.LicensingException>(SentinelLicenseUtil.UninstallExpiredLicenseAsync);

                // 210133 is the runtime's licence-not-found code, because the manager does not
                // hold N5CAD.
                Assert.Equal(210133, e.Status);
            }
            finally
            {
                AppSetting.Instance.ProductLicenseInfoList.Remove(product);
            }
        }
    }
}
