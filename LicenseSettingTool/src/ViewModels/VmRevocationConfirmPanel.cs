/*
 * Online revocation step. Next builds a description naming the entitlements being released,
 * cancels the lease using the address, proxy and activation settings from AppSetting, and moves to
 * the finish or failed panel. Failures replace the description with the error text and set
 * ErrorCode in the owner's shared state.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.ViewModels
{
    internal class VmRevocationConfirmPanel : VmRevocationContentPanel
    {
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Revoke;
        public VmRevocationConfirmPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        private async Task<bool> CancelLease()
        {
            StringBuilder message = new StringBuilder();
            // Only non-trial licenses count, and each entitlement ID appears once: licenses E1, E1
            // and trial E2 produce one formatted entry for E1.
            foreach (var entitlementID in AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Where(l => l.IsTrial == false).Select(l => l.EntitlementID).Distinct())
            {
                message.AppendFormat(Resources.RevocationConfirmPanel_Msg2, entitlementID);
            }
            // With no non-trial license, the single AppSetting entitlement ID is used instead,
            // unless it is "-", in which case the description stays empty.
            if (message.Length == 0)
            {
                string entitlementID = AppSetting.Instance.EntitlementID;
                if (entitlementID != "-")
                {
                    message.AppendFormat(Resources.RevocationConfirmPanel_Msg2, entitlementID);
                }
            }

            // Set before the call, so on success this message is what remains in Description.
            Description = message.ToString();
            try
            {
                await LicenseSettingUtil.CancelLeaseAsync(
                    AppSetting.Instance.ProductInfoList, AppSetting.Instance.SCPFileName,
                    AppSetting.Instance.YPSAddress, AppSetting.Instance.ProxySetting, AppSetting.Instance.ActivationSetting);
                return true;
            }
            catch (telsalia.licensing.LicensingException e)
            {
                ErrorCode = e.Status;
                // The licensing message is followed by a blank line and the text mapped from its
                // status code.
                Description = e.Message + "\n\n" + ErrorCodeToErrorMessageConverter.GetLicenseErrorMessage(e.Status);
                return false;
            }
            catch (System.Exception e)
            {
                ErrorCode = -1;
                Description = e.Message;
                return false;
            }
        }

        #region BackCommand
        public override System.Windows.Input.ICommand BackCommand
        {
            get
            {
                // Back is never enabled on this panel.
                return Commands.ByAction(Back, () => false);
            }
        }

        private void Back()
        {
        }

        #endregion

        #region NextCommand
        public override System.Windows.Input.ICommand NextCommand
        {
            get
            {
                return Commands.ByAction(Next);
            }
        }

        private async void Next()
        {
            IsWaiting = true;
            var result = await CancelLease();
            IsWaiting = false;
            if (result)
                SetNextContent(ERevocationContentID.RevocationFinishPanel);
            else
                SetNextContent(ERevocationContentID.RevocationFailedPanel);
        }
        #endregion
    }
}
