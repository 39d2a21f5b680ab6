/*
 * Drives the wizard's last page. On Initialize it either installs each waiting product's licence
 * string through the licensing manager (on-premise) or only sets the unknown-result message
 * (cloud), and it records each product's outcome in ActivationResult for the view. Failures are
 * stored as licensing status codes cast to EActivationResult, so a failed product carries the
 * manager's status rather than a generic error. The page cannot go back or be cancelled; Next
 * closes the dialog, and ShowDetails displays a product's error text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using telsalia.licensing;
using telsalia.licensing.data;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// Last page. On-premise installs the licences here; cloud only shows an unknown-result
    /// message.
    /// </summary>
    internal class VmActivationFinishPanel : VmActivationContentPanel
    {
        #region Properties and member variables ////////////////////

        private ActivationFinishMessage _activationFinishMessage;
        public ActivationFinishMessage ActivationFinishMessage
        {
            get => _activationFinishMessage;
            set
            {
                if (_activationFinishMessage == value) return;
                _activationFinishMessage = value;
                // ActivationResultVisibility is derived from this message, so both notifications
                // are raised together.
                RaisePropertyChanged(() => ActivationFinishMessage, () => ActivationResultVisibility);
            }
        }

        /// <summary>
        /// The owner dialog's IsCancelEnabled combines this value, so Cancel stays off on this
        /// page.
        /// </summary>
        public override bool IsCancelEnabled => false;

        public override NextButtonTitle NextButtonTitle => NextButtonTitle.Close;

        public Visibility PurchaseformVisibility
        {
            get
            {
                // Visible only for cloud deployments; Hidden keeps the element's space in the
                // layout.
                if (DeploymentType == DeploymentType.Cloud)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }

        public Visibility ActivationResultVisibility
        {
            get
            {
                // Shown only for ActivationResultMessage; the cloud path sets
                // UnknownResultMessage, which hides it.
                if(this.ActivationFinishMessage == ActivationFinishMessage.ActivationResultMessage)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }

        #endregion Properties and member variables

        public VmActivationFinishPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// async void, so the wizard does not wait for the install. IsWaiting covers the gap until
        /// it ends.
        /// </summary>
        public override async void Initialize()
        {
            // Set before the switch so the view shows the waiting state during the on-premise
            // install.
            IsWaiting = true;
            // Any deployment type other than these two only toggles IsWaiting.
            switch (DeploymentType)
            {
                case DeploymentType.OnPremise:
                    // Control returns to the caller at this await; IsWaiting stays true until the
                    // install loop and its Finally have finished.
                    await InstallLicenseAsync();
                    break;
                case DeploymentType.Cloud:
                    ActivationFinishMessage = ActivationFinishMessage.UnknownResultMessage;
                    break;
            }

            IsWaiting = false;
        }

        private async Task InstallLicenseAsync()
        {
            try
            {
                // Set up once for all products. Finally in the finally block releases it even when
                // Initialize itself throws.
                LicensingManager.Instance.Initialize(AppSetting.Instance.ManagerAddress, null);

                // Only products still Waiting are installed, and the first licence string of each
                // is used.
                foreach (var productLicenseInfo in ProductLicenseInfoList.Where(p => p.ActivationResult == EActivationResult.Waiting))
                {
                    try
                    {
                        // The blocking install call runs on the thread pool, and the await resumes
                        // on the calling context before ActivationResult is set.
                        await Task.Run(() =>
                        {
                            LicensingManager.Instance
                                .InstallLicenseString(productLicenseInfo.LicenseStateInfoList[0].LicenseString);
                        });
                        // This line is reached only if the install did not throw, so Success means
                        // InstallLicenseString returned normally.
                        productLicenseInfo.ActivationResult = EActivationResult.Success;
                    }
                    catch (LicensingException e)
                    {
                        // The licensing status code is cast straight to the result enum, so both
                        // must share the same numeric values.
                        productLicenseInfo.ActivationResult = (EActivationResult)e.Status;
                    }
                }
            }
            catch (LicensingException e)
            {
                // A failure outside a single install, such as during Initialize, marks every
                // product still Waiting with that status.
                foreach (var productLicenseInfo in ProductLicenseInfoList.Where(p => p.ActivationResult == EActivationResult.Waiting))
                    productLicenseInfo.ActivationResult = (EActivationResult)e.Status;
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }

        /// <summary>
        /// Fetches the current feature info for each waiting product and copies it in with Set;
        /// errors are recorded the same way as in InstallLicenseAsync.
        /// </summary>
        private async Task UpdateProductLicenseInfoList()
        {
            try
            {
                LicensingManager.Instance.Initialize(AppSetting.Instance.ManagerAddress, null);

                foreach (var productLicenseInfo in ProductLicenseInfoList.Where(p => p.ActivationResult == EActivationResult.Waiting))
                {
                    // Only the first licence state of each product is queried, matching
                    // InstallLicenseAsync, which installs only the first licence string.
                    var licenseStateInfo = productLicenseInfo.LicenseStateInfoList[0];

                    string featureName = licenseStateInfo.FeatureID;
                    try
                    {
                        var info = await Task.Run(() =>
                        {
                            return LicensingManager.Instance.GetFeatureInfo(featureName, "");
                        });
                        licenseStateInfo.Set(info);
                        productLicenseInfo.ActivationResult = EActivationResult.Success;
                    }
                    catch (LicensingException e)
                    {
                        productLicenseInfo.ActivationResult = (EActivationResult)e.Status;
                    }
                }
            }
            catch (LicensingException e)
            {
                foreach (var productLicenseInfo in ProductLicenseInfoList.Where(p => p.ActivationResult == EActivationResult.Waiting))
                    productLicenseInfo.ActivationResult = (EActivationResult)e.Status;
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }

        /// <summary>
        /// The can-execute function always returns false, so the Back button is disabled and the
        /// empty Back body never runs.
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        private void Back()
        {
        }

        public override ICommand NextCommand => Commands.ByAction(Next);
        private void Next()
        {
            // On this page the owner dialog's CanClose is already true, so closing asks for no
            // cancel confirmation.
            Close();
        }

        public ICommand ShowDetailsCommand => Commands.ByAction(ShowDetails);
        private void ShowDetails(object param)
        {
            // Throws NullReferenceException if the parameter is not a ProductLicenseInfo.
            var text = (param as ProductLicenseInfo).GetErrorMessage();
            var caption = Resources.ActivationDialogTitle;
            // Hand shows the error icon even though the information dialog helper is used.
            ShowInformationDialog(text, caption, MessageBoxImage.Hand);
        }
    }
}
