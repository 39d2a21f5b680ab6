/*
 * Sets up the online return dialog with three pages and starts on the confirmation page. This
 * dialog has no request page.
 */
using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// オンライン返却ダイアログのビューモデル。返却確認、完了（または失敗）の順に進みます。
    /// </summary>
    internal class VmOnlineRevocationDialog : VmRevocationDialog
    {
        public VmOnlineRevocationDialog()
        {
            _contents.Add(RevocationContentID.RevocationConfirmPanel, new VmRevocationConfirmPanel(this));
            _contents.Add(RevocationContentID.RevocationFinishPanel, new VmRevocationFinishPanel(this));
            _contents.Add(RevocationContentID.RevocationFailedPanel, new VmRevocationFailedPanel(this));
            // Assigned directly, without a transition, so closing still asks for confirmation.
            Content = _contents[RevocationContentID.RevocationConfirmPanel];
        }
    }
}
