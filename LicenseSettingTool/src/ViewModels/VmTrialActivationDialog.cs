/*
 * Dialog view model for automatic trial activation; it passes EActivationMode.Trial to the
 * VmActivationDialog base.
 */
using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// トライアルアクティベーションの自動更新中ダイアログViewModel
    /// </summary>
    internal class VmTrialActivationDialog : VmActivationDialog
    {
        public VmTrialActivationDialog() : base(EActivationMode.Trial)
        {
        }
    }
}
