/*
 * First wizard page, where the deployment type is chosen; Next routes to the page for that type,
 * and Back is always disabled.
 */
using System.Linq;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models;

namespace LicenseManagerTool.ViewModels
{
    internal class VmDeploymentTypeSelectPanel : VmActivationContentPanel
    {
        #region Properties and member variables ////////////////////



        #endregion Properties and member variables

        public VmDeploymentTypeSelectPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// The predicate always returns false, so Back stays disabled and its empty handler never
        /// runs.
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        private void Back()
        {
        }

        public override ICommand NextCommand => Commands.ByAction(Next);
        private void Next()
        {
            // The switch has no default, so any other deployment type leaves the wizard on this
            // page.
            switch (DeploymentType)
            {
                case DeploymentType.OnPremise:
                    // Goes straight to the license file page only when the stored setting is
                    // already on-premise and some product holds a non-trial license; otherwise it
                    // starts at the lock code page.
                    if (AppSetting.Instance.DeploymentType == DeploymentType.OnPremise && 
                        AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => !l.IsTrial))
                        SetNextContent(ActivationContentID.LicenseFileSelectPanel);
                    else
                        SetNextContent(ActivationContentID.LockCodeOutputPanel);
                    break;
                case DeploymentType.Cloud:
                    // Cloud always goes to entitlement ID input.
                    SetNextContent(ActivationContentID.EntitlementIDInputPanel);
                    break;
            }
        }
    }
}
