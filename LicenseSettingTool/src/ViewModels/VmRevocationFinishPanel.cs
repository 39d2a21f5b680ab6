/*
 * Last panel after a successful revocation; it offers no way back and no cancel, and its
 * Close-titled next button ends the wizard.
 */
using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    internal class VmRevocationFinishPanel : VmRevocationContentPanel
    {
        public override bool IsCancelEnabled => false;
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Close;

        public VmRevocationFinishPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        #region BackCommand
        public override System.Windows.Input.ICommand BackCommand
        {
            get
            {
                return Commands.ByAction(Back, () => false);
            }
        }

        private void Back()
        {
            // 押下不可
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

        private void Next()
        {
            // CanClose is already true here because SetContent set it on entering the finish
            // panel, so no confirmation step is involved.
            Close();
        }
        #endregion
    }
}
