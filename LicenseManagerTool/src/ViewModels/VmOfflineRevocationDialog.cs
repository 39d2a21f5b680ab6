/*
 * Sets up the offline return dialog with four pages and shows the return request page first. The
 * confirm ID is mapped to the permission ticket selection page, so the request page's Next, which
 * asks for that ID, leads to ticket selection.
 */
using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// オフライン返却ダイアログのビューモデル。返却申請、パーミッションチケット選択、失効チケット出力（または失敗）の順に進みます。
    /// </summary>
    internal class VmOfflineRevocationDialog : VmRevocationDialog
    {
        public VmOfflineRevocationDialog()
        {
            _contents.Add(RevocationContentID.RevocationRequestPanel, new VmRevocationRequestPanel(this));
            // The confirm ID holds the ticket selection page in this dialog.
            _contents.Add(RevocationContentID.RevocationConfirmPanel, new VmPermissionTicketSelectPanel(this));
            _contents.Add(RevocationContentID.RevocationFinishPanel, new VmRevocationTicketOutputPanel(this));
            _contents.Add(RevocationContentID.RevocationFailedPanel, new VmRevocationFailedPanel(this));
            // Assigned directly rather than through SetContent, so no transition plays and
            // CanClose stays false.
            Content = _contents[RevocationContentID.RevocationRequestPanel];
        }
    }
}
