/*
 * Backs the wizard step where the user picks a license type and decides which panel follows. The
 * description text depends on AppSetting's revocation flag and deployment type, and Back is never
 * enabled. Next branches on the chosen LicenseType, the stored deployment type and whether any
 * non-trial license state is already Ready; when it skips the deployment step, it first copies the
 * stored deployment type into DeploymentType.
 */
using System.Linq;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.Windows;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.ViewModels
{
    internal class VmLicenseTypeSelectPanel : VmActivationContentPanel
    {
        /// <summary>
        /// With revocation enabled, Cloud gets the cloud text and any other deployment type gets
        /// the on-premise text. With revocation disabled, the not-set text is used whatever the
        /// deployment type.
        /// </summary>
        public string LicenseTypeSelectDescription
        {
            get
            {
                if (AppSetting.Instance.IsRevocationEnabled)
                {
                    if (AppSetting.Instance.DeploymentType == EDeploymentType.Cloud)
                    {
                        return Resources.LicenseTypeSelectPanel_Msg4_Cloud;
                    }
                    return Resources.LicenseTypeSelectPanel_Msg4_OnPremise;
                }
                return Resources.LicenseTypeSelectPanel_Msg4_NoSet;
            }
        }

        public VmLicenseTypeSelectPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// The enable predicate is always false, so Back is never offered and the empty handler
        /// never runs.
        /// </summary>
        public override ICommand BackCommand
            => Commands.ByAction(Back, () => false);

        private void Back()
        {
        }

        /// <summary>
        /// NotSet means no choice has been made yet, so Next waits for a selection.
        /// </summary>
        public override ICommand NextCommand
            => Commands.ByAction(Next, () => LicenseType != ELicenseType.NotSet);

        private void Next()
        {
            // Floating goes to the server setting; the per-machine types (the dialog's default
            // Subscription or Perpetual, and Commuter) go on to the license itself.
            switch (LicenseType)
            {
                case ELicenseType.Floating:
                    SetNextContent(EActivationContentID.FloatingServerSettingPanel);
                    break;
                case ELicenseType.Subscription:
                case ELicenseType.Perpetual:
                case ELicenseType.Commuter:
                    {
                        // With no stored deployment type yet, the user must choose one first.
                        if (AppSetting.Instance.DeploymentType == EDeploymentType.NotSet)
                        {
                            SetNextContent(EActivationContentID.DeploymentTypeSelectPanel);
                        }
                        else
                        {
                            // Even with a stored deployment type, the deployment step is shown
                            // again unless some non-trial license state is Ready. Example: one
                            // trial state Ready and one non-trial state Expired still goes to
                            // DeploymentTypeSelectPanel.
                            if (!AppSetting.Instance.ProductLicenseInfoList
                                .SelectMany(p => p.LicenseStateInfoList)
                                .Where(l => !l.IsTrial)
                                .Any(l => l.LicenseState == ELicenseState.Ready))
                            {
                                SetNextContent(EActivationContentID.DeploymentTypeSelectPanel);
                            }
                            else
                            {
                                // With a Ready non-trial license the stored choice is reused.
                                // On-premise goes to the license-file panel, and any other set
                                // type is treated as Cloud and goes to the entitlement-ID panel.
                                if (AppSetting.Instance.DeploymentType == EDeploymentType.OnPremise)
                                {
                                    DeploymentType = EDeploymentType.OnPremise;
                                    SetNextContent(EActivationContentID.LicenseFileSelectPanel);
                                }
                                else
                                {
                                    DeploymentType = EDeploymentType.Cloud;
                                    SetNextContent(EActivationContentID.EntitlementIDInputPanel);
                                }
                            }
                        }
                    }
                    break;
                // Any other type, including NotSet, which the command already rules out, leaves
                // the panel where it is.
                default:
                    break;
            }
        }
    }
}
