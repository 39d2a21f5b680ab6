/*
 * Last panel after a failed revocation: Back stays disabled, cancel is off, and the next button,
 * titled Close, closes the window.
 */
using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    internal class VmRevocationFailedPanel : VmRevocationContentPanel
    {
        public override bool IsCancelEnabled => false;
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Close;
        public VmRevocationFailedPanel(IRevocationPanelOwner owner) : base(owner)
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
            // A plain Close is enough here, since entering this panel already set the owner's
            // CanClose to true.
            Close();
        }
        #endregion
    }
}
