/*
 * Failed page: the same as the finish page, showing the shared error code and description, with no
 * cancel and a Close button that closes the dialog.
 */
namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// 返却失敗ページ。オーナーのエラーコードと説明を表示し、「閉じる」でダイアログを閉じます。
    /// </summary>
    internal class VmRevocationFailedPanel : VmRevocationFinishPanel
    {
        public VmRevocationFailedPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }
    }
}
