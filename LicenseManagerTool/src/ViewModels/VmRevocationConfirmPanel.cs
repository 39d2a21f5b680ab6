/*
 * Online return confirmation page. Next shows the waiting state, cancels the license manager's
 * lease, removes the SCP file and service, and moves to the finish or failed page. The error code
 * and description it sets are stored on the owner, so the failed page can show them. Back is
 * always disabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// オンライン返却の確認ページ。ライセンスマネージャーのクラウドライセンスのリースを返却します。
    /// </summary>
    internal class VmRevocationConfirmPanel : VmRevocationContentPanel
    {
        public override NextButtonTitle NextButtonTitle => NextButtonTitle.Revoke;

        public VmRevocationConfirmPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// 返却するエンタイトルメントIDを説明に入れてからリースを返却し、成功したら SCP の設定ファイルとサービスを取り除きます。
        /// 失敗した場合は説明をエラーの内容に置き換えます。
        /// </summary>
        private async Task<bool> CancelLease()
        {
            var message = new StringBuilder();
            // Collects the distinct entitlement IDs of non-trial licenses and adds one formatted
            // line per ID. For example, IDs A, A and B give two lines.
            foreach (var entitlementID in AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Where(l => !l.IsTrial).Select(l => l.EntitlementID).Distinct())
            {
                message.AppendFormat(Resources.RevocationConfirmPanel_Msg2, entitlementID);
            }
            // Falls back to the ID saved at activation when no license supplied one and a real ID
            // was saved, meaning the value is not "-".
            if (message.Length == 0 && AppSetting.Instance.EntitlementID != "-")
            {
                message.AppendFormat(Resources.RevocationConfirmPanel_Msg2, AppSetting.Instance.EntitlementID);
            }
            Description = message.ToString();

            try
            {
                // The lease is cancelled first. The file and service are removed only if that
                // succeeds, and an exception from those steps also leads to the failed page.
                await SentinelLicenseUtil.CancelLeaseAsync(AppSetting.Instance.ManagerAddress);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.Instance.SCPFileName));
                AppSetting.Instance.RunSCPServiceModule("-remove", null);
                return true;
            }
            catch (telsalia.licensing.LicensingException e)
            {
                // Shows the licensing status code on the failed page.
                ErrorCode = e.Status;
                Description = e.Message;
                return false;
            }
            catch (Exception e)
            {
                // -1 marks an error that has no licensing status.
                ErrorCode = -1;
                Description = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The command can never run, so the Back button is disabled.
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        private void Back()
        {
        }

        public override ICommand NextCommand => Commands.ByAction(Next);
        /// <summary>
        /// async void because it is a command handler. CancelLease catches its own exceptions, so
        /// nothing escapes here.
        /// </summary>
        private async void Next()
        {
            // Waiting stays on for the whole lease cancellation.
            IsWaiting = true;
            var result = await CancelLease();
            IsWaiting = false;
            SetNextContent(result ? RevocationContentID.RevocationFinishPanel : RevocationContentID.RevocationFailedPanel);
        }
    }
}
