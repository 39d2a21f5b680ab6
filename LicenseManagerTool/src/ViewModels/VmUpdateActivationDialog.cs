/*
 * Activation dialog started in update mode.
 */
using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// クラウドライセンス更新ダイアログのビューモデル。
    /// </summary>
    internal class VmUpdateActivationDialog : VmActivationDialog
    {
        public VmUpdateActivationDialog()
            : base(ActivationMode.Update)
        {
        }
    }
}
