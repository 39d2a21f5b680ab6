/*
 * Lets the user switch checked products to floating licensing against a license manager address.
 * Initialize pre-checks eligible entries in AppSetting.Instance.AuthenticationInfoList. Next
 * validates the address, runs a server query, then sets each checked product's config to Floating
 * with that address, saves it, and deletes the product's local SCP and license files before moving
 * to the finish panel. CommunicationTestCommand runs the same query alone and only reports the
 * outcome. Both paths raise IsWaiting while the query runs and clear it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using com.fenrotia.licensing;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.ViewModels
{
    internal class VmFloatingServerSettingPanel : VmActivationContentPanel
    {
        public override ENextButtonTitle NextButtonTitle { get; } = ENextButtonTitle.Set;
        #region ManagerAddress変更通知プロパティ
        /// <summary>
        /// Starts empty, so NextCommand and CommunicationTestCommand stay disabled until a
        /// non-whitespace address is entered.
        /// </summary>
        private String _managerAddress = String.Empty;
        public String ManagerAddress
        {
            get => this._managerAddress;
            set
            {
                // Raises PropertyChanged only on a real change, so re-setting the same text does
                // not trigger any bindings.
                if (this._managerAddress == value)
                    return;
                this._managerAddress = value;
                this.RaisePropertyChanged(() => ManagerAddress);
            }
        }
        #endregion

        #region Constructor
        public VmFloatingServerSettingPanel(IActivationPanelOwner owner)
            : base(owner)
        { }
        #endregion

        #region Methods
        public override void Initialize()
        {
            // Every non-dongle entry that allows floating setup is enabled and pre-checked with no
            // further condition.
            foreach (var authenticationInfo in AppSetting.Instance.AuthenticationInfoList.Where(i => i.AuthenticationConfig.LicenseType != ELicenseType.Dongle).Where(i => i.IsFloatingSettingEnabled))
            {
                authenticationInfo.IsEnabled = true;
                authenticationInfo.IsChecked = true;
            }

            // A dongle entry is pre-checked only if none of its product's non-trial license states
            // is LicenseExpired. For example, if only a trial license has expired, the entry is
            // included; if a paid license has expired, it is left as it was. Entries are never
            // unchecked here.
            foreach (var authenticationInfo in AppSetting.Instance.AuthenticationInfoList.Where(i => i.AuthenticationConfig.LicenseType == ELicenseType.Dongle).Where(i => i.IsFloatingSettingEnabled)
                .Where(i => !AppSetting.Instance.ProductLicenseInfoList.Where(p => i.ProductID == p.ProductID).SelectMany(p => p.LicenseStateInfoList).Where(l => !l.IsTrial).Any(l => l.LicenseState == ELicenseState.LicenseExpired)))
            {
                authenticationInfo.IsEnabled = true;
                authenticationInfo.IsChecked = true;
            }
        }

        /// <summary>
        /// Returns false if the configuration of any checked product could not be saved.
        /// </summary>
        private bool SetupFloating()
        {
            // Stays true unless a save fails. The loop does not stop at a failure, so the
            // remaining checked products are still processed.
            bool result = true;
            foreach (var authenticationInfo in AppSetting.Instance.AuthenticationInfoList.Where(i => i.IsChecked))
            {
                authenticationInfo.AuthenticationConfig.LicenseType = ELicenseType.Floating;
                authenticationInfo.AuthenticationConfig.ManagerAddress = this.ManagerAddress;
                // Local files are removed only after the config is saved. The license file is
                // deleted only if the SCP deletion succeeded. A failed deletion does not change
                // the result.
                if (this.SaveAuthenticationConfig(authenticationInfo))
                {
                    ProductInfo productInfo = AppSetting.Instance.ProductInfoList.FirstOrDefault(p => authenticationInfo.ProductID == p.ProductID);
                    if (this.DeleteSCPFile(productInfo))
                        this.DeleteLicenseFile(productInfo);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        private bool SaveAuthenticationConfig(AuthenticationInfo authenticationInfo)
        {
            // Any exception during Save is turned into false. Next then shows the IO error dialog.
            try
            {
                authenticationInfo.AuthenticationConfig.Save(authenticationInfo.ConfigPath);
                return true;
            }
            catch (System.Security.SecurityException) { }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            catch (Exception) { }
            return false;
        }

        private bool DeleteSCPFile(ProductInfo productInfo)
        {
            // The path is install directory, install location and AppSetting's SCP file name. A
            // file that does not exist counts as success.
            String filePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.Instance.SCPFileName);
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                return true;
            }
            catch (System.Security.SecurityException) { }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            catch (Exception) { }
            return false;
        }

        private bool DeleteLicenseFile(ProductInfo productInfo)
        {
            // Unlike the SCP path, this one is normalized with GetFullPath and uses the static
            // AppSetting.LicenseFileName.
            String filePath = Path.GetFullPath(Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.LicenseFileName));
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                return true;
            }
            catch (System.Security.SecurityException) { }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Returns true only if the server info query completes without throwing. Each failure path
        /// clears IsWaiting before showing its dialog, so the panel is usable again once the
        /// message appears.
        /// </summary>
        private async Task<Boolean> CommunicationTestAsync()
        {
            this.IsWaiting = true;

            try
            {
                // ApplicationContext.getInfoはデッドロックが発生するため非同期(Task)で実行
                com.fenrotia.licensing.Attribute attribute = new com.fenrotia.licensing.Attribute();
                // Points the context at the entered address, allows terminal and RDP sessions, and
                // passes a network timeout of "3" as a string attribute.
                attribute.set("appcontext_contact_server", ManagerAddress);
                attribute.set("appcontext_control_remote_session", "allow-terminal-allow-rdp");
                attribute.set("appcontext_network_timeout", "3");
                ApplicationContext context = new ApplicationContext(attribute);
                // Awaiting the background task resumes on the caller's context, so IsWaiting is
                // later updated where the bindings live.
                await Task.Run(() => context.getInfo("<sentinelScope/>", LicensingConstants.FENROTIA_QUERY_SERVER_INFO_LATEST));
            }
            catch (LicensingException ex)
            {
                this.IsWaiting = false;
                String title = Resources.ActivationDialogTitle;
                int statusCode = ex.getStatusCode();
                // The dialog shows the numeric status code together with its text from
                // ErrorCodeToErrorMessageConverter.
                String caption = String.Format(Resources.CommunicationTestFailed, statusCode, ErrorCodeToErrorMessageConverter.GetLicenseErrorMessage(statusCode));
                this.ShowInformationDialog(caption, title, MessageBoxImage.Stop);
                return false;
            }
            catch (Exception ex)
            {
                this.IsWaiting = false;
                String title = Resources.ActivationDialogTitle;
                // Errors that are not licensing errors have no status code, so -1 is shown in its
                // place, with the exception message as the detail.
                String caption = String.Format(Resources.CommunicationTestFailed, -1, ex.Message);
                this.ShowInformationDialog(caption, title, MessageBoxImage.Stop);
                return false;
            }

            this.IsWaiting = false;
            return true;
        }
        #endregion

        #region BackCommand
        /// <summary>
        /// Back always returns to the license type selection panel.
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(this.Back);
        private void Back()
        {
            this.SetPrevContent(EActivationContentID.LicenseTypeSelectPanel);
        }
        #endregion

        #region NextCommand
        /// <summary>
        /// Next is enabled only when the address has non-whitespace text and at least one entry is
        /// checked.
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(this.Next, () => !string.IsNullOrWhiteSpace(this.ManagerAddress) && AppSetting.Instance.AuthenticationInfoList.Any(i => i.IsChecked));
        /// <summary>
        /// Steps run in a fixed order: length check, character check, server query, saving configs,
        /// then navigation. The first failure shows a stop dialog and leaves the user on this
        /// panel.
        /// </summary>
        private async void Next()
        {
            // ホスト名前半部分(64文字以内までのチェック)
            if (this.ManagerAddress.Length >= 64)
            {
                String caption = Properties.Resources.HostName_Limit;
                this.ShowInformationDialog(caption, Resources.ActivationDialogTitle, MessageBoxImage.Stop);
                return;
            }
            else if (!System.Text.RegularExpressions.Regex.IsMatch(ManagerAddress, "^[0-9a-zA-Z-._]+$"))
            {
                String caption = Properties.Resources.Unavailable_Hostnames;
                this.ShowInformationDialog(caption, Resources.ActivationDialogTitle, MessageBoxImage.Stop);
                return;
            }
            else if(!await CommunicationTestAsync())
            {
                // サーバーが起動していなかった場合は処理を終了
                return;
            }

            // Reached only after a successful query, so a save failure here is reported as an IO
            // error rather than a communication error.
            if (!this.SetupFloating())
            {
                this.ShowInformationDialog(Resources.ActivationResult_IOException, Resources.ActivationDialogTitle, MessageBoxImage.Stop);
                return;
            }
            this.SetNextContent(EActivationContentID.FloatingServerFinishPanel);
        }
        #endregion

        #region CommunicationTestCommand
        /// <summary>
        /// Needs only a non-whitespace address, not a checked product. It skips the length and
        /// character checks that Next applies.
        /// </summary>
        public ICommand CommunicationTestCommand => Commands.ByAction(CommunicationTest, () => !string.IsNullOrWhiteSpace(ManagerAddress));
        private async void CommunicationTest()
        {
            this.IsWaiting = true;

            try
            {
                // ApplicationContext.getInfoはデッドロックが発生するため非同期(Task)で実行
                com.fenrotia.licensing.Attribute attribute = new com.fenrotia.licensing.Attribute();
                attribute.set("appcontext_contact_server", ManagerAddress);
                attribute.set("appcontext_control_remote_session", "allow-terminal-allow-rdp");
                attribute.set("appcontext_network_timeout", "3");
                ApplicationContext context = new ApplicationContext(attribute);
                await Task.Run(() => context.getInfo("<sentinelScope/>", LicensingConstants.FENROTIA_QUERY_SERVER_INFO_LATEST));

                String title = Resources.ActivationDialogTitle;
                String caption = Resources.CommunicationTestSucceed;
                // Shown only when the query returned without throwing.
                this.ShowInformationDialog(caption, title, MessageBoxImage.Information);
            }
            catch (LicensingException ex)
            {
                String title = Resources.ActivationDialogTitle;
                int statusCode = ex.getStatusCode();
                String caption = String.Format(Resources.CommunicationTestFailed, statusCode, ErrorCodeToErrorMessageConverter.GetLicenseErrorMessage(statusCode));
                this.ShowInformationDialog(caption, title, MessageBoxImage.Stop);
            }
            catch (Exception ex)
            {
                String title = Resources.ActivationDialogTitle;
                // As in CommunicationTestAsync, -1 stands in for the status code.
                String caption = String.Format(Resources.CommunicationTestFailed, -1, ex.Message);
                this.ShowInformationDialog(caption, title, MessageBoxImage.Stop);
            }

            // Cleared after whichever dialog call returns, because both dialogs are shown inside
            // the try/catch.
            this.IsWaiting = false;
        }
        #endregion
    }
}
