using System.Text;
using System.Windows;
using System.Windows.Input;
#if LICENSE_SETTING_TOOL
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using DeploymentType = LicenseSettingTool.Models.EDeploymentType;
#else
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
#endif
using Livet.Messaging;
using Livet.Messaging.Windows;


#if LICENSE_SETTING_TOOL
namespace LicenseSettingTool.ViewModels
#else
namespace LicenseManagerTool.ViewModels
#endif
{
    /// <summary>
    /// Edits a clone of the activation setting, so Cancel leaves the stored setting unchanged.
    /// </summary>
    internal class VmActivationSettingDialog : ViewModel
    {
        private NAZCA5.License.Models.ActivationSetting _activationSetting = AppSetting.Instance.ActivationSetting.Clone();
        public VmActivationSettingDialog()
        {
        }


        /// <summary>
        /// The friendly name can be edited only for deployments that are not cloud.
        /// </summary>
        public bool FingerprintFriendlyNameIsEnabled => AppSetting.Instance.DeploymentType != DeploymentType.Cloud;

        public string FingerprintFriendlyName
        {
            get => _activationSetting.FingerprintFriendlyName;
            set => _activationSetting.FingerprintFriendlyName = value;
        }

        public bool DialogResult { get; set; }


        public ICommand SettingCommand => Commands.ByAction(Setting);
        private void Setting()
        {
            // The result is a bit set of errors: bits 1, 2 and 4 each add a message. For example,
            // 5 shows the first and third.
            int errorFlags = _activationSetting.ErrorCheckFingerprintFriendlyName();
            if (errorFlags > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                if ((errorFlags & 1) != 0)
                {
                    stringBuilder.AppendLine(Resources.ActivationSettingDialog_FPFN_Error1);
                }

                if ((errorFlags & 2) != 0)
                {
                    stringBuilder.AppendLine(Resources.ActivationSettingDialog_FPFN_Error2);
                }

                if ((errorFlags & 4) != 0)
                {
                    stringBuilder.AppendLine(Resources.ActivationSettingDialog_FPFN_Error3);
                }

                ShowInformationDialog(stringBuilder.ToString(), Resources.ActivationSetting, MessageBoxImage.Exclamation);
            }
            else
            {
                // Saved only when the check returns zero or less, and then the clone becomes the
                // live setting.
                AppSetting.Instance.ActivationSetting = _activationSetting;
                AppSetting.Instance.SaveActivationSetting();
                DialogResult = true;
                Close();
            }
        }

        public ICommand CancelCommand => Commands.ByAction(Close);
        private void Close()
        {
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }
    }
}
