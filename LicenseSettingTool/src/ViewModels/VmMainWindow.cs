/*
 * Backs the main window: it shows the tool's version, opens the activation, trial, proxy,
 * revocation, update and setting dialogs through Livet transition messages, and runs each
 * product's license-check program as an external process. Most dialog commands call
 * AppSetting.Instance.Initialize after raising their message, and the command predicates read
 * AppSetting's deployment type and revocation flags. SyncCloud runs Sync on a worker thread while
 * IsWaiting is true. Sync and ShowDetails both build a command line of feature IDs and hand it to
 * Run, which waits for the process and returns its exit code, or 1 if starting or waiting throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.ViewModels
{
    internal class VmMainWindow : ViewModel
    {
        public string ApplicationVersion
        {
            get
            {
                var ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return string.Format("{0}.{1}.{2}", ver.ProductMajorPart, ver.ProductMinorPart, ver.ProductBuildPart);
            }
        }

        private bool _isWaiting;
        /// <summary>
        /// SyncCloud sets this true while Sync runs. A change notification is raised only when the
        /// value actually changes.
        /// </summary>
        public bool IsWaiting
        {
            get
            {
                return _isWaiting;
            }
            set
            {
                if (_isWaiting == value) return;
                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }

        public VmMainWindow()
        {
            var products = new List<ProductInfo>();
            var cad = new ProductInfo
            {
                ProductName = "NAZCA5 CAD",
                InstallLocation = @"..\CAD",
                WindowClassName = "NAZCA5_CAD",
            };
            cad.Features.Add(new FeatureInfo { FeatureID = "nazca5cad", FeatureName = "CAD" });
            products.Add(cad);
            var mill = new ProductInfo
            {
                ProductName = "NAZCA5 Mill",
                InstallLocation = @"..\CAM_Mill",
                WindowClassName = "NAZCA5_CAM_Mill",
            };
            mill.Features.Add(new FeatureInfo { FeatureID = "nazca52d", FeatureName = "2D" });
            mill.Features.Add(new FeatureInfo { FeatureID = "nazca525d", FeatureName = "2.5D" });
            mill.Features.Add(new FeatureInfo { FeatureID = "nazca5hole", FeatureName = "穴加工" });
            products.Add(mill);
            var lathe = new ProductInfo
            {
                ProductName = "NAZCA5 Lathe",
                InstallLocation = @"..\CAM_Lathe",
                WindowClassName = "NAZCA5_CAM_Lathe",
            };
            lathe.Features.Add(new FeatureInfo { FeatureID = "nazca5lathe", FeatureName = "Lathe" });
            products.Add(lathe);
            var wire = new ProductInfo
            {
                ProductName = "NAZCA5 Wire",
                InstallLocation = @"..\CAM_Wire",
                WindowClassName = "NAZCA5_CAM_Wire",
            };
            wire.Features.Add(new FeatureInfo { FeatureID = "nazca5wire", FeatureName = "Wire" });
            products.Add(wire);
            var dnc = new ProductInfo
            {
                ProductName = "NAZCA5 DNC",
                InstallLocation = @"..\DNC",
                WindowClassName = "NAZCA5_DNC",
            };
            dnc.Features.Add(new FeatureInfo { FeatureID = "nazca5dnc", FeatureName = "DNC" });
            dnc.Features.Add(new FeatureInfo { FeatureID = "nazca5com", FeatureName = "同時通信" });
            products.Add(dnc);
            var s = JsonSerializer.Serialize(products);
            s = s.Replace("<", "&lt;");
            s = s.Replace(">", "&gt;");
            s = s.Replace("&", "&amp;");
            s = s.Replace("\"", "&quot;");
            s = s.Replace("'", "&apos;");
            s = s.Replace("\t", "&#x08;");
            s = s.Replace("\r", "&#x0D;");
            s = s.Replace("\n", "&#x0A;");
        }

        /// <summary>
        /// Starts fileName with arguments and blocks the calling thread until the process exits,
        /// then returns its exit code. isBackground hides the window and workingDirectory is
        /// optional. A non-null logAction receives the command line and each stdout and stderr
        /// line, prefixed "CMD &gt; ", "OUT &gt; " or "ERR &gt; ". Any exception, such as a missing
        /// executable, yields 1, the same value a program exiting with 1 would give.
        /// </summary>
        private int Run(bool isBackground, string fileName, string arguments, string workingDirectory = null, Action<string> logAction = null)
        {
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = arguments,
                };
                var os = Environment.OSVersion;
                // On Windows NT major version 6 or later, the process is started through the shell
                // with the RunAs verb, which requests elevation. Older systems start it directly,
                // with System32 as the default working directory.
                if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 6)
                {
                    psi.WindowStyle = isBackground ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal;
                    if (!string.IsNullOrEmpty(workingDirectory))
                    {
                        psi.WorkingDirectory = workingDirectory;
                    }
                    psi.UseShellExecute = true;
                    psi.Verb = "RunAs";
                }
                else
                {
                    psi.WorkingDirectory = workingDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.System);
                    psi.CreateNoWindow = isBackground;
                    psi.UseShellExecute = false;
                }
                // Redirecting output requires UseShellExecute to be false, so a logAction
                // overrides the shell start chosen above; both callers in this class pass one.
                if (logAction != null)
                {
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;
                    psi.UseShellExecute = false;
                }
                // CreateNoWindow is set true for every start, whatever isBackground says.
                psi.CreateNoWindow = true;
                using (var proc = new Process() { StartInfo = psi })
                using (var ctoken = new CancellationTokenSource())
                {
                    if (logAction != null)
                    {
                        proc.OutputDataReceived += delegate (object s, DataReceivedEventArgs e) { logAction("OUT > " + e.Data); };
                        proc.ErrorDataReceived += delegate (object s, DataReceivedEventArgs e) { logAction("ERR > " + e.Data); };
                        logAction($"CMD > {fileName} {arguments}");
                    }
                    // Exited cancels the token, which releases the WaitOne below.
                    // EnableRaisingEvents must be true for Exited to fire, so it is set before
                    // Start.
                    proc.Exited += delegate { ctoken.Cancel(); };
                    proc.EnableRaisingEvents = true;
                    proc.Start();
                    if (logAction != null)
                    {
                        // The asynchronous reads may start only after Start and only when output
                        // is redirected; otherwise BeginOutputReadLine throws.
                        proc.BeginOutputReadLine();
                        proc.BeginErrorReadLine();
                    }
                    ctoken.Token.WaitHandle.WaitOne();
                    // WaitForExit after the token wait also lets redirected output drain, so the
                    // last lines reach logAction before the reads are cancelled.
                    proc.WaitForExit();
                    if (logAction != null)
                    {
                        proc.CancelOutputRead();
                        proc.CancelErrorRead();
                    }
                    return proc.ExitCode;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Runs the license-check program with "-a" in each product directory that holds both the
        /// authentication config and the SCP file, in ProductInfoList order. Example: a product
        /// with features A and B gives "-a A B". Returns the first non-zero exit code and skips the
        /// remaining products; 0 means every run succeeded or no product qualified.
        /// </summary>
        private int Sync()
        {
            foreach (var product in AppSetting.Instance.ProductInfoList
                .Where(p => File.Exists(Path.Combine(p.InstallDirectory, p.InstallLocation, AppSetting.AuthenticationConfigName)))
                .Where(p => File.Exists(Path.Combine(p.InstallDirectory, p.InstallLocation, AppSetting.Instance.SCPFileName))))
            {
                var productDirectory = Path.Combine(product.InstallDirectory, product.InstallLocation);
                var licenseExe = Path.Combine(productDirectory, AppSetting.CheckLicenseApplicationName);
                var sb = new StringBuilder("-a");
                foreach (var feature in product.Features.Select(f => f.FeatureID))
                {
                    sb.AppendFormat(" {0}", feature);
                }
                var arguments = sb.ToString();
                // The program runs hidden, and its output goes to Trace.
                var ret = Run(true, licenseExe, arguments, productDirectory, (string s) => Trace.WriteLine(s));
                if (ret != 0)
                {
                    return ret;
                }
            }
            return 0;
        }

        public ICommand ShowDetailsCommand
           => Commands.ByAction(ShowDetails);

        /// <summary>
        /// param is the bound ProductLicenseInfo. The feature IDs come from its license states, and
        /// the check program runs visible with "-v" while the UI thread waits for it to exit.
        /// </summary>
        private void ShowDetails(object param)
        {
            var productLicenseInfo = param as ProductLicenseInfo;
            var productDirectory = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation);
            var licenseExe = Path.Combine(productDirectory, AppSetting.CheckLicenseApplicationName);
            var sb = new StringBuilder("-v");
            foreach (var feature in productLicenseInfo.LicenseStateInfoList.Select(l => l.FeatureID))
            {
                sb.AppendFormat(" {0}", feature);
            }
            var arguments = sb.ToString();
            Run(false, licenseExe, arguments, productDirectory, (string s) => Trace.WriteLine(s));
        }

        /// <summary>
        /// Enabled when revocation is not enabled, or when the floating setting is enabled.
        /// </summary>
        public ICommand ActivationCommand
          => Commands.ByAction(Activation, () => !AppSetting.Instance.IsRevocationEnabled || AppSetting.Instance.IsFloatingSettingEnabled);

        private void Activation()
        {
            Messenger.Raise(new TransitionMessage("Activation"));
            AppSetting.Instance.Initialize();
        }

        public ICommand TrialActivationCommand
          => Commands.ByAction(TrialActivation);

        private void TrialActivation()
        {
            Messenger.Raise(new TransitionMessage("TrialActivation"));
            AppSetting.Instance.Initialize();
        }

        public ICommand ProxySettingCommand
          => Commands.ByAction(ProxySetting);

        private void ProxySetting()
        {
            Messenger.Raise(new TransitionMessage("ProxySetting"));
            AppSetting.Instance.Initialize();
        }

        public ICommand RevocationCommand
          => Commands.ByAction(Revocation, () => AppSetting.Instance.DeploymentType != EDeploymentType.NotSet);

        /// <summary>
        /// On-premise with no Ready product and at least one Expired product skips the revocation
        /// dialog. After a yes to the prompt, the stored license info is deleted in every product
        /// directory, not only the expired ones. Otherwise on-premise uses the offline dialog and
        /// Cloud the online one. Initialize runs on every path, including a declined prompt.
        /// </summary>
        private void Revocation()
        {
            if (AppSetting.Instance.DeploymentType == EDeploymentType.OnPremise)
            {
                if (!AppSetting.Instance.ProductLicenseInfoList.Any(p => p.LicenseState == ELicenseState.Ready)
                    && AppSetting.Instance.ProductLicenseInfoList.Any(p => p.LicenseState == ELicenseState.Expired))
                {
                    var message = Resources.RevocationLicense_LicenseExpiredMsg;
                    var caption = Resources.RevocationDialogTitle;
                    var result = ShowConfirmationDialog(message, caption, MessageBoxImage.Question);
                    if (result == true)
                    {
                        foreach (var productLicenseInfo in AppSetting.Instance.ProductLicenseInfoList)
                        {
                            var productDirectory = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation);
                            LicenseSettingUtil.DeleteProductLicenseInfo(productDirectory);
                        }
                    }
                }
                else
                {
                    Messenger.Raise(new TransitionMessage("OfflineRevocation"));
                }
            }
            else if (AppSetting.Instance.DeploymentType == EDeploymentType.Cloud)
            {
                Messenger.Raise(new TransitionMessage("OnlineRevocation"));
            }
            AppSetting.Instance.Initialize();
        }

        public ICommand SyncCloudCommand
            => Commands.ByAction(SyncCloud);

        /// <summary>
        /// The method is async void so the command can await the worker thread. IsWaiting covers
        /// only the Sync call; the dialogs and Initialize run afterwards on the UI thread.
        /// </summary>
        private async void SyncCloud()
        {
            IsWaiting = true;
            int ret = await Task.Run(() => Sync());
            IsWaiting = false;
            if (ret == 0)
            {
                ShowInformationDialog(Resources.SyncSucceed, Resources.SyncCloud, MessageBoxImage.Asterisk);
            }
            else
            {
                // A non-zero result is shown with its code and the message the converter maps from
                // it.
                ShowInformationDialog(string.Format(Resources.SyncFailed, ret, ErrorCodeToErrorMessageConverter.GetLicenseErrorMessage(ret)), Resources.SyncCloud, MessageBoxImage.Error);
            }
            AppSetting.Instance.Initialize();
        }

        public ICommand UpdateLicenseCommand
            => Commands.ByAction(UpdateLicense, () => AppSetting.Instance.DeploymentType == EDeploymentType.Cloud);

        private void UpdateLicense()
        {
            // When the entitlement ID is "-", the same value that disables CopyEID, the user is
            // told and a cloud sync starts instead of the update dialog. SyncCloud is async void,
            // so UpdateLicense returns while the sync is still running.
            if (AppSetting.Instance.EntitlementID == "-")
            {
                ShowInformationDialog(Resources.UpdateLicense_ErrorMsg, Resources.MainWindowTitle, MessageBoxImage.Asterisk);
                SyncCloud();
            }
            else
            {
                Messenger.Raise(new TransitionMessage("UpdateActivation"));
                AppSetting.Instance.Initialize();
            }
        }

        public ICommand CopyEIDCommand
            => Commands.ByAction(CopyEID, () => AppSetting.Instance.EntitlementID != "-");

        private void CopyEID()
        {
            try
            {
                // Clipboard access can throw, for example when another process holds the
                // clipboard; any exception is reported in a dialog instead of propagating.
                Clipboard.SetText(AppSetting.Instance.EntitlementID);
                var message = Resources.EntitlementID_CopySucceeded_Msg;
                ShowInformationDialog(message, Resources.MainWindowTitle, MessageBoxImage.Asterisk);
            }
            catch (Exception)
            {
                var message = Resources.EntitlementID_CopyFailed_Msg;
                ShowInformationDialog(message, Resources.MainWindowTitle, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Disabled for Cloud and enabled for any other deployment type.
        /// </summary>
        public ICommand ShowActivationSettingDialogCommand
            => Commands.ByAction(ShowActivationSettingDialog, () => AppSetting.Instance.DeploymentType != EDeploymentType.Cloud);

        private void ShowActivationSettingDialog()
        {
            Messenger.Raise(new TransitionMessage("ActivationSetting"));
            AppSetting.Instance.Initialize();
        }
    }
}
