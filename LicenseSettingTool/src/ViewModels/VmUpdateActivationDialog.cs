/*
 * Dialog view model for automatic product activation updates; it passes EActivationMode.Update to
 * the VmActivationDialog base.
 */
using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// 製品アクティベーションの自動更新中ダイアログViewModel
    /// </summary>
    internal class VmUpdateActivationDialog : VmActivationDialog
    {
        public VmUpdateActivationDialog() : base(EActivationMode.Update)
        {
        }
    }
}
