/*
 * Tests the AppSetting singleton of the licence manager tool against its real config file, a
 * licensing runtime that holds nothing, and an SCP file placed beside the tool. Because saves
 * write into LicenseManagerTool.exe.config, the constructor copies it to a temporary file and
 * Dispose copies it back. The shared collection keeps these tests from running at the same time as
 * the wizard tests, which use the same singletons. Several tests call Initialize again to prove
 * that values come back from disk.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.ViewModels;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// AppSetting on the tool's own config file (LicenseManagerTool.exe.config beside the
    /// test), against the licensing-runtime stand-in. Mono has no service control, so both
    /// services are missing. The config file and the SCP file beside the tool are put back after
    /// each test.
    /// </summary>
    [Collection("LicensingManager.Instance")]
    public class LicenseManagerToolTests : IDisposable
    {
        /// <summary>
        /// The tool's config is its assembly path plus ".config".
        /// </summary>
        private readonly string _configPath = typeof(AppSetting).Assembly.Location + ".config";

        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor's copy then overwrites.
        /// </summary>
        private readonly string _configBackup = Path.GetTempFileName();

        public LicenseManagerToolTests()
        {
            File.Copy(_configPath, _configBackup, true);
        }

        public void Dispose()
        {
            File.Copy(_configBackup, _configPath, true);
            File.Delete(_configBackup);
        }

        [Fact]
        public async Task InitializeAndUpdateStatus_ReadTheManagerAndTheSCPFile()
        {
            Assert.True(AppSetting.Instance.Initialize());
            // Without service control, both services report NotFound.
            Assert.Equal(ServiceStatus.NotFound, AppSetting.Instance.LicenseManagerStatus);
            Assert.Equal(ServiceStatus.NotFound, AppSetting.Instance.SCLAddOnStatus);
            Assert.Equal(Dns.GetHostName(), AppSetting.Instance.ManagerHostName);
            Assert.NotEmpty(AppSetting.Instance.ManagerVersion);
            // The product catalogue is listed, but the manager holds no licences, so no product
            // licence entries appear.
            Assert.NotEmpty(AppSetting.Instance.ProductInfoList);
            Assert.Empty(AppSetting.Instance.ProductLicenseInfoList);
            // Before any SCP file exists, the deployment type is NotSet and the eId shows "-".
            Assert.Equal(DeploymentType.NotSet, AppSetting.Instance.DeploymentType);
            Assert.Equal("-", AppSetting.Instance.EntitlementID);

            var scpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.Instance.SCPFileName);
            var scp = new SCPConfiguration();
            scp.CustomerList.Add(new Customer { ID = "CUSTOMER-01" });
            // An SCP file with one customer beside the tool makes UpdateStatusAsync report Cloud.
            scp.Save(scpFilePath);
            try
            {
                await AppSetting.Instance.UpdateStatusAsync();
                Assert.Equal(DeploymentType.Cloud, AppSetting.Instance.DeploymentType);
                // The customer ID in the SCP file does not become the shown eId.
                Assert.Equal("-", AppSetting.Instance.EntitlementID);

                // The eId kept by a cloud activation, not the SCP file's customer ID
                AppSetting.Instance.SaveEntitlementID("EID-0001");
                // A fresh Initialize reads the saved eId back from the config file.
                Assert.True(AppSetting.Instance.Initialize());
                Assert.Equal("EID-0001", AppSetting.Instance.EntitlementID);
            }
            finally
            {
                File.Delete(scpFilePath);
            }
        }

        [Fact]
        public async Task UpdateStatusAsync_StartedTogether_BothFinish()
        {
            Assert.True(AppSetting.Instance.Initialize());
            // Runs 100 rounds of two concurrent updates. The test passes only if every pair
            // completes without throwing or hanging.
            for (int i = 0; i < 100; i++)
            {
                await Task.WhenAll(AppSetting.Instance.UpdateStatusAsync(), AppSetting.Instance.UpdateStatusAsync());
            }
            Assert.Equal(Dns.GetHostName(), AppSetting.Instance.ManagerHostName);
        }

        [Fact]
        public void SavedProxyAndActivationSettings_AreReadBackByInitialize()
        {
            Assert.True(AppSetting.Instance.Initialize());
            AppSetting.Instance.ProxySetting = new ProxySetting { ProxyMode = EProxyMode.USE, ProxyHost = "proxy.example", ProxyPort = 3128, ProxyUser = "user", ProxyPassword = "pass" };
            AppSetting.Instance.SaveProxySetting();
            AppSetting.Instance.ActivationSetting.FingerprintFriendlyName = "server-01";
            AppSetting.Instance.ActivationSetting.LoggingSetting = new LoggingSetting { Logging = ELogging.ON, LogLevel = ELogLevel.Debug };
            AppSetting.Instance.SaveActivationSetting();
            // Both settings are cleared, so the following asserts can pass only if Initialize
            // rebuilds them from the config file.
            AppSetting.Instance.ProxySetting = null;
            AppSetting.Instance.ActivationSetting = null;

            Assert.True(AppSetting.Instance.Initialize());
            Assert.Equal(EProxyMode.USE, AppSetting.Instance.ProxySetting.ProxyMode);
            Assert.Equal("proxy.example", AppSetting.Instance.ProxySetting.ProxyHost);
            Assert.Equal(3128, AppSetting.Instance.ProxySetting.ProxyPort);
            Assert.Equal("pass", AppSetting.Instance.ProxySetting.ProxyPassword);
            Assert.Equal("server-01", AppSetting.Instance.ActivationSetting.FingerprintFriendlyName);
            Assert.Equal(ELogging.ON, AppSetting.Instance.ActivationSetting.LoggingSetting.Logging);
            Assert.Equal(ELogLevel.Debug, AppSetting.Instance.ActivationSetting.LoggingSetting.LogLevel);

            // The proxy dialog shows the saved password masked; one masked character typed over
            // replaces only that character.
            var dialog = new VmProxySettingDialog();
            dialog.Password = "●x●●";
            // The dialog keeps its edited copy in a private field, so reflection reads it. Worked
            // example: in "●x●●" only position 1 was typed over, so "pass" becomes "pxss".
            var edited = (ProxySetting)typeof(VmProxySettingDialog).GetField("_proxySetting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            Assert.Equal("pxss", edited.ProxyPassword);
        }

        [Fact]
        public void RunSCPServiceModule_WithoutTheModuleProgram_ReturnsFailure()
        {
            // -1 is the result when the module program is not beside the tool.
            Assert.Equal(-1, AppSetting.Instance.RunSCPServiceModule("-fr"));
        }
    }
}
