/*
 * Return finish page: cancel is disabled, Back does nothing, and Next closes the dialog, which
 * needs no confirmation here.
 */
using System.Windows.Input;
using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// 返却完了ページ。「閉じる」で確認なしにダイアログを閉じます。
    /// </summary>
    internal class VmRevocationFinishPanel : VmRevocationContentPanel
    {
        /// <summary>
        /// A dialog on this page also has CanClose true, so closing needs no confirmation.
        /// </summary>
        public override bool IsCancelEnabled => false;

        public override NextButtonTitle NextButtonTitle => NextButtonTitle.Close;

        public VmRevocationFinishPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// The command can never run.
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        private void Back()
        {
        }

        public override ICommand NextCommand => Commands.ByAction(Next);
        private void Next()
        {
            Close();
        }
    }
}
