/*
 * Drives the wizard step where the user picks a license file. Back returns to one of three earlier
 * panels, chosen from AppSetting's deployment type, authentication configs and non-trial license
 * states. Next moves to the confirmation panel once LicenseFilePath is set, and SelectLicense
 * fills that path from an open-file dialog raised through the Livet messenger.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.ViewModels
{
    internal class VmLicenseFileSelectPanel : VmActivationContentPanel
    {
        public VmLicenseFileSelectPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// Back is disabled during a trial activation.
        /// </summary>
        public override ICommand BackCommand
            => Commands.ByAction(Back, () => !IsTrialActivation);

        /// <summary>
        /// Each earlier test falls back to the lock-code panel, so only an on-premise setup with a
        /// Commuter config and some non-trial license state reaches the last choice. Example: two
        /// non-trial states that are both Expired go to DeploymentTypeSelectPanel, while one Ready
        /// state goes to LicenseTypeSelectPanel, the panel whose Next leads here in that case.
        /// </summary>
        private void Back()
        {
            if (AppSetting.Instance.DeploymentType != EDeploymentType.OnPremise)
            {
                SetPrevContent(EActivationContentID.LockCodeOutputPanel);
            }
            else
            {
                if (!AppSetting.Instance.AuthenticationInfoList.Any(a => a.AuthenticationConfig.LicenseType == ELicenseType.Commuter))
                {
                    SetPrevContent(EActivationContentID.LockCodeOutputPanel);
                }
                else
                {
                    if (!AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => !l.IsTrial))
                    {
                        SetPrevContent(EActivationContentID.LockCodeOutputPanel);
                    }
                    else
                    {
                        if (!AppSetting.Instance.ProductLicenseInfoList
                            .SelectMany(p => p.LicenseStateInfoList)
                            .Where(l => !l.IsTrial)
                            .Any(l => l.LicenseState == ELicenseState.Ready))
                        {
                            SetPrevContent(EActivationContentID.DeploymentTypeSelectPanel);
                        }
                        else
                        {
                            SetPrevContent(EActivationContentID.LicenseTypeSelectPanel);
                        }
                    }
                }
            }
        }

        public override ICommand NextCommand
            => Commands.ByAction(Next, () => !string.IsNullOrEmpty(LicenseFilePath));

        private void Next()
        {
            SetNextContent(EActivationContentID.LicenseConfirmPanel);
        }

        public ICommand SelectLicenseCommand
            => Commands.ByAction(SelectLicense);

        private void SelectLicense()
        {
            var filter = "All Files (*.*)|*.*";
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // GetResponse returns the message with the chosen paths in Response, and the dialog
            // starts in the user's Documents folder.
            var response = this.Messenger.GetResponse(new OpeningFileSelectionMessage("OpenFile")
            {
                Filter = filter,
                InitialDirectory = initialDirectory
            });
            // Cancelling leaves LicenseFilePath unchanged, and only the first selected path is
            // kept.
            if (response.Response == null || response.Response.Count() <= 0)
            {
                return;
            }
            LicenseFilePath = response.Response[0];
        }
    }
}
