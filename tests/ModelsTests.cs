using System;
using System.IO;
using System.Linq;
using gs.util;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using telsalia.licensing.enums;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// 006: the shared models and enums as 003/004 use them.
    /// </summary>
    public class ModelsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ModelsTests_" + Guid.NewGuid().ToString("N"));

        public ModelsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void AuthenticationConfig_SaveThenLoad_KeepsTypeAndAddressAndWritesTypeName()
        {
            var path = Path.Combine(_dir, "AuthenticationConfig.xml");
            new AuthenticationConfig { LicenseType = ELicenseType.ServerBased, ManagerAddress = "no-net" }.Save(path);

            var loaded = AuthenticationConfig.Load(path);

            Assert.Equal(ELicenseType.ServerBased, loaded.LicenseType);
            Assert.Equal("no-net", loaded.ManagerAddress);
            Assert.Contains("<LicenseType>ServerBased</LicenseType>", File.ReadAllText(path));
        }

        [Fact]
        public void SCPConfiguration_SavedAsTheSettingToolWritesIt_LoadsBackAndTakesNewLogging()
        {
            var path = Path.Combine(_dir, "scp.xml");
            var activation = new ActivationSetting { FingerprintFriendlyName = "PC-01" };
            var customer = new Customer { ID = "C1" };
            customer.ProductKeys.Add(new ProductKey { PKID = "PK1" });
            var scp = new SCPConfiguration
            {
                YPSaddress = (XmlString)"https://yps.example/YPServer/",
                FingerprintFriendlyName = activation.FingerprintFriendlyNameXml,
                ProxySettings = new ProxySetting { ProxyMode = EProxyMode.Custom, ProxyHost = "proxy", ProxyPort = 3128 },
            };
            scp.CustomerList.Add(customer);
            scp.Save(path);

            // The manager tool's logging dialog: load, take the new logging setting, save.
            var reloaded = SCPConfiguration.Load(path);
            reloaded.LoggingSettings.Set(new LoggingSetting { Logging = ELogging.ON, LogLevel = ELogLevel.Debug });
            reloaded.Save(path);
            var loaded = SCPConfiguration.Load(path);

            Assert.Equal("https://yps.example/YPServer/", (string)loaded.YPSaddress!);
            Assert.Equal("PC-01", (string)loaded.FingerprintFriendlyName!);
            Assert.Equal(EProxyMode.USE, loaded.ProxySettings!.ProxyMode);
            Assert.Equal("proxy", loaded.ProxySettings.ProxyHost);
            Assert.Equal(3128, loaded.ProxySettings.ProxyPort);
            Assert.Equal("C1", loaded.CustomerList.Single().ID);
            Assert.Equal("PK1", loaded.CustomerList.Single().ProductKeys.Single().PKID);
            Assert.Equal(ELogging.ON, loaded.LoggingSettings.Logging);
            Assert.Equal(ELogLevel.Debug, loaded.LoggingSettings.LogLevel);
        }

        [Fact]
        public void LicenseStateInfo_FromParsedLicenseString_TakesFeatureLockAndCounts()
        {
            const string xml =
                "<license><feature>" +
                "<featureName>Trial-nazca5cad</featureName><featureVersion>5.0</featureVersion>" +
                "<licType>1</licType><isStandalone>0</isStandalone><numLicenses>5</numLicenses>" +
                "<clientLockingInfo><node><lockInfo>CLIENT</lockInfo></node></clientLockingInfo>" +
                "<serverLockingInfo><lockInfoPrimary><node><lockInfo>SERVER</lockInfo></node></lockInfoPrimary></serverLockingInfo>" +
                "<birthTime>No Check</birthTime><deathTime>No Check</deathTime><trialDays>30</trialDays>" +
                "<eid>E-1</eid><licSource>1</licSource>" +
                "</feature></license>";

            var info = new LicenseStateInfo(telsalia.licgen.xml.License.Parse(xml));

            Assert.Equal("Trial-nazca5cad", info.FeatureID);
            Assert.Equal("5.0", info.FeatureVersion);
            Assert.True(info.IsTrial);
            Assert.True(info.IsFloating);
            Assert.Equal("SERVER", info.LockCode);
            Assert.Equal(5L, info.Quantity);
            Assert.Equal(30L, info.TrialDays);
            Assert.Equal("E-1", info.EntitlementID);
            Assert.True(info.IsCloudLease);
            Assert.Equal(DateTime.MaxValue, info.ExpiryTime);
            Assert.Equal(ELicenseState.Activated, info.LicenseState);
            Assert.Equal(string.Empty, info.Purchaseform);
        }

        [Fact]
        public void LicenseStateInfo_FromCatalogueFeatureWithEntitlementDates_IsExpiredPastItsEnd()
        {
            var feature = new FeatureInfo { FeatureID = "nazca5cad", FeatureName = "CAD", LicensePattern = "P" };

            var info = new LicenseStateInfo(feature) { Quantity = 1, ExpiryTime = DateTime.Now.AddDays(-1) };

            Assert.Equal("nazca5cad", info.FeatureID);
            Assert.Equal("CAD", info.FeatureName);
            Assert.Equal("P", info.LicensePattern);
            Assert.Equal(ELicenseState.LicenseExpired, info.LicenseState);
            Assert.Equal(ELicenseState.Invalid, new LicenseStateInfo(feature).LicenseState);
        }

        [Fact]
        public void LicenseStateInfo_FromLicenseManagerFeature_TakesUsageTrialAndLease()
        {
            var feature = new FeatureInfo { FeatureID = "nazca5cad", FeatureName = "CAD" };
            var offline = DateTime.Now.AddDays(3);
            var rms = new telsalia.licensing.data.FeatureInfo
            {
                FeatureName = "nazca5cad",
                FeatureVersion = "5.0",
                LicType = ELicType.LT_TRIAL,
                IsStandalone = EIsStandalone.IS_STANDALONE_LICENSE,
                LicSource = ELicSource.LS_CLOUD_LEASE,
                NumLicenses = 10,
                NumLicensesInUse = 3,
                OfflineExpiryTime = offline,
                TrialDays = 30,
                TrialDaysLeft = 0,
                TrialCurrentStatus = ETrialCurrentStatus.TCS_EXHAUSTED,
            };

            var info = new LicenseStateInfo(feature, rms);

            Assert.Equal("CAD", info.FeatureName);
            Assert.Equal("5.0", info.FeatureVersion);
            Assert.True(info.IsTrial);
            Assert.False(info.IsFloating);
            Assert.True(info.IsCloudLease);
            Assert.Equal(10L, info.Quantity);
            Assert.Equal(3L, info.UsedQuantity);
            Assert.Equal(offline, info.OfflineExpiryTime);
            Assert.Equal(ETrialCurrentStatus.TCS_EXHAUSTED, info.TrialCurrentStatus);
            Assert.Equal(ELicenseState.Expired, info.LicenseState);
        }

        [Fact]
        public void ProductLicenseInfo_IsActivatedWhenAnyLicenseIs()
        {
            var product = new ProductInfo { ProductName = "NAZCA5 CAD", InstallLocation = @"..\CAD" };
            var expired = new LicenseStateInfo(new FeatureInfo()) { Quantity = 1, ExpiryTime = DateTime.Now.AddDays(-1), EntitlementID = "E-1" };
            var valid = new LicenseStateInfo(new FeatureInfo()) { Quantity = 1 };

            var info = new ProductLicenseInfo(product) { LicenseStateInfoList = { expired, valid } };

            Assert.Equal(ELicenseState.Ready, info.LicenseState);
            Assert.Equal("E-1", info.EntitlementID);
            Assert.Equal(product.ProductID, info.ProductID);
            Assert.Equal(EActivationResult.NotSet, info.ActivationResult);
        }

        [Fact]
        public void EnumNames_SetUnderOneNameAndReadUnderAnother_Meet()
        {
            Assert.Equal(EActivationResult.Waiting, EActivationResult.Start);
            Assert.Equal(EActivationResult.Activating, EActivationResult.Start);
            Assert.Equal(EActivationResult.NotActivated, EActivationResult.IsPending);
            Assert.Equal(EActivationResult.Now, EActivationResult.IsPending);
            Assert.Equal(EActivationResult.Succeed, EActivationResult.Success);
            Assert.Equal(EActivationResult.Succeed, EActivationResult.Succeeded);
            Assert.Equal(EActivationResult.SecurityException, EActivationResult.SecurityError);
            Assert.Equal(EActivationResult.IOException, EActivationResult.IOError);
            Assert.Equal(EActivationResult.UnauthorizedAccessException, EActivationResult.UnauthorizedAccessError);
            Assert.Equal(EActivationResult.CheckLicenseAppNotFoundException, EActivationResult.InvalidByFatalError);
            Assert.Equal(ELicenseState.Expired, ELicenseState.LicenseExpired);
            Assert.Equal(ELicenseState.Error, ELicenseState.ContainsError);
            Assert.Equal(ELicenseState.Activated, ELicenseState.Ready);
            Assert.Equal(EProxyMode.USE, EProxyMode.Custom);
            Assert.Equal(EProxyMode.AUTO, EProxyMode.AutoDetect);
            Assert.Equal(ELicenseManagerState.IsNotLocked, ELicenseManagerState.Release);
            Assert.Equal(ELicenseManagerState.CanBeOccupied, ELicenseManagerState.Acquire);
            Assert.Equal(ELicenseManagerState.H2rCommunicationError, ELicenseManagerState.AccessError);
            Assert.Equal(ELicenseType.Original, (ELicenseType)1);
        }

        [Fact]
        public void EActivationResult_NamedValuesCollideWithNoStatusCode()
        {
            // Licensing status codes and checker exit codes are positive; only Success is 0.
            Assert.All(Enum.GetValues(typeof(EActivationResult)).Cast<EActivationResult>().Where(r => r != EActivationResult.Success),
                r => Assert.True((int)r < 0, r.ToString()));
            Assert.Equal(0, (int)EActivationResult.Success);
        }

        [Fact]
        public void ErrorCheckFingerprintFriendlyName_SetsOneBitPerRule()
        {
            Assert.Equal(0, new ActivationSetting { FingerprintFriendlyName = "PC-01" }.ErrorCheckFingerprintFriendlyName());
            Assert.Equal(1, new ActivationSetting().ErrorCheckFingerprintFriendlyName());
            Assert.Equal(2, new ActivationSetting { FingerprintFriendlyName = new string('a', 65) }.ErrorCheckFingerprintFriendlyName());
            Assert.Equal(4, new ActivationSetting { FingerprintFriendlyName = "PC\t01" }.ErrorCheckFingerprintFriendlyName());
        }
    }
}
