/*
 * Checks what the settings tool reads from and writes to disk across separate starts. The
 * constructor copies the test's output files into "<root>\LicenseSettingTool". StartTool runs each
 * job in a new application domain with that folder as its base and the tool's config, so every
 * start begins with fresh singletons and only files carry state between starts. Product folders
 * are made beside the tool folder, where the catalogue's relative paths lead. Tool runs inside the
 * domain and returns plain strings and bools.
 */
using System;
using System.IO;
using System.Linq;
using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// The settings and product folders the main window shows. Each start of the tool is a
    /// new application domain whose base is a copy of the tool in "&lt;root&gt;\LicenseSettingTool"
    /// with its shipped config file, so the catalogue's "..\CAD" folders lie under a temporary root.
    /// </summary>
    public class LicenseSettingToolTests : IDisposable
    {
        /// <summary>
        /// Deployment is shown as Cloud while this file lies in a product folder, and as OnPremise
        /// once it is removed.
        /// </summary>
        private const string SCPFileName = "sntlcloudp_configuration_godosolution.xml";

        /// <summary>
        /// A unique root per test instance keeps runs apart, and Dispose deletes it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "LicenseSettingToolTests_" + Guid.NewGuid().ToString("N"));

        private string ToolDirectory => Path.Combine(_root, "LicenseSettingTool");

        public LicenseSettingToolTests()
        {
            Directory.CreateDirectory(ToolDirectory);
            // Only top-level files are copied; subfolders of the output directory are not.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(ToolDirectory, Path.GetFileName(file)));
            }
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Runs in the tool's domain; answers in plain strings.
        /// </summary>
        public class Tool : MarshalByRefObject
        {
            /// <summary>
            /// Returns null if Initialize fails. Otherwise it returns the deployment type, then the
            /// eId, then one "name: feature state, ..." line per product, such as "NAZCA5 Lathe:
            /// nazca5lathe 5" if the state's value were 5.
            /// </summary>
            public string[] Initialize()
            {
                if (!AppSetting.Instance.Initialize())
                {
                    return null;
                }
                return new[] { AppSetting.Instance.DeploymentType.ToString(), AppSetting.Instance.EntitlementID }
                    .Concat(AppSetting.Instance.ProductLicenseInfoList.Select(p => p.ProductName + ": " + string.Join(", ", p.LicenseStateInfoList.Select(l => l.FeatureID + " " + (int)l.LicenseManagerState))))
                    .ToArray();
            }

            public bool DeleteProductLicenseInfo(string productDirectory)
            {
                // The Initialize result is not checked, because the test judges only the delete's
                // return and the folder afterwards.
                AppSetting.Instance.Initialize();
                return LicenseSettingUtil.DeleteProductLicenseInfo(productDirectory);
            }

            public bool SetSuspendedFlag()
            {
                AppSetting.Instance.Initialize();
                // Returns the flag as it was before setting it. The first start therefore returns
                // false, and a later start in a new domain reading true proves the flag was
                // stored.
                bool before = AppSetting.Instance.IsSuspended;
                AppSetting.Instance.SetSuspendedFlag();
                return before;
            }

            public bool IsSuspended()
            {
                AppSetting.Instance.Initialize();
                return AppSetting.Instance.IsSuspended;
            }

            public bool SaveProxyAndActivationSettings()
            {
                if (!AppSetting.Instance.Initialize())
                {
                    return false;
                }
                // The test later compares these values string by string.
                AppSetting.Instance.ProxySetting = new ProxySetting { ProxyMode = EProxyMode.USE, ProxyHost = "proxy.example", ProxyPort = 3128, ProxyUser = "user", ProxyPassword = "pass" };
                AppSetting.Instance.SaveProxySetting();
                AppSetting.Instance.ActivationSetting.FingerprintFriendlyName = "PC-01";
                AppSetting.Instance.SaveActivationSetting();
                return true;
            }

            public string[] ProxyAndActivationSettings()
            {
                AppSetting.Instance.Initialize();
                var proxy = AppSetting.Instance.ProxySetting;
                // The enum is returned as its number in a string array, which crosses the domain
                // boundary without the enum type.
                return new[] { ((int)proxy.ProxyMode).ToString(), proxy.ProxyHost, proxy.ProxyPort.ToString(), proxy.ProxyUser, proxy.ProxyPassword, AppSetting.Instance.ActivationSetting.FingerprintFriendlyName };
            }
        }

        private T StartTool<T>(Func<Tool, T> job)
        {
            // Setting ConfigurationFile makes AppSetting read the tool's shipped config, not the
            // test runner's.
            var setup = new AppDomainSetup { ApplicationBase = ToolDirectory, ConfigurationFile = Path.Combine(ToolDirectory, "LicenseSettingTool.exe.config") };
            var domain = AppDomain.CreateDomain("LicenseSettingTool", null, setup);
            try
            {
                // Creates Tool inside the new domain, loading this assembly from the copied
                // folder, and calls the job through the returned proxy.
                return job((Tool)domain.CreateInstanceAndUnwrap(typeof(Tool).Assembly.FullName, typeof(Tool).FullName));
            }
            finally
            {
                // Unloading in finally discards that domain's singletons even when the job throws.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// A null config leaves the folder without an AuthenticationConfig file. Each named file
        /// gets one licence line that the decoder refuses.
        /// </summary>
        private string MakeProduct(string location, AuthenticationConfig config, params string[] fileNames)
        {
            string directory = Path.Combine(_root, location);
            Directory.CreateDirectory(directory);
            config?.Save(Path.Combine(directory, AppSetting.AuthenticationConfigName));
            foreach (var fileName in fileNames)
            {
                File.WriteAllText(Path.Combine(directory, fileName), "ABCD|EFGH|IJKL");
            }
            return directory;
        }

        /// <summary>
        /// CAD on-premise, Mill cloud, Lathe floating, DNC with nothing, Wire not installed.
        /// </summary>
        private string MakeProducts()
        {
            // No Wire folder is made. The Mill path is returned because the delete test targets
            // it.
            MakeProduct("CAD", new AuthenticationConfig { LicenseType = ELicenseType.ServerBased, ManagerAddress = "no-net" }, AppSetting.LicenseFileName);
            MakeProduct("CAM_Lathe", new AuthenticationConfig { LicenseType = ELicenseType.Floating, ManagerAddress = "licserver" });
            MakeProduct("DNC", null);
            return MakeProduct("CAM_Mill", new AuthenticationConfig { LicenseType = ELicenseType.ServerBased, ManagerAddress = "no-net" }, AppSetting.LicenseFileName, SCPFileName);
        }

        [Fact]
        public void Initialize_ReadsEachInstalledProductFolder()
        {
            MakeProducts();

            var shown = StartTool(tool => tool.Initialize());

            // The decoder stand-in refuses every licence line, so file products list no licence; the
            // floating product's server does not answer.
            int communicationError = (int)ELicenseManagerState.H2rCommunicationError;
            // The order follows the product list, not the order the folders were made. Cloud comes
            // from the SCP file in CAM_Mill.
            Assert.Equal(new[]
            {
                "Cloud",
                "-",
                "NAZCA5 CAD: ",
                "NAZCA5 Mill: ",
                $"NAZCA5 Lathe: nazca5lathe {communicationError}",
                "NAZCA5 DNC: ",
            }, shown);
        }

        [Fact]
        public void DeleteProductLicenseInfo_RemovesTheCloudProductsFiles()
        {
            string mill = MakeProducts();

            // The delete runs in one start and the check in another.
            Assert.True(StartTool(tool => tool.DeleteProductLicenseInfo(mill)));

            // Every file in the Mill folder is gone, the SCP file included, so the next start
            // reports OnPremise.
            Assert.Empty(Directory.GetFiles(mill));
            Assert.Equal("OnPremise", StartTool(tool => tool.Initialize())[0]);
        }

        [Fact]
        public void SuspendedFlag_SurvivesARestart()
        {
            Assert.False(StartTool(tool => tool.SetSuspendedFlag()));

            Assert.True(StartTool(tool => tool.IsSuspended()));
        }

        [Fact]
        public void SavedProxyAndActivationSettings_AreReadBackByInitialize()
        {
            Assert.True(StartTool(tool => tool.SaveProxyAndActivationSettings()));

            // A second start returns exactly the values the first one saved.
            Assert.Equal(new[] { ((int)EProxyMode.USE).ToString(), "proxy.example", "3128", "user", "pass", "PC-01" }, StartTool(tool => tool.ProxyAndActivationSettings()));
        }
    }
}
