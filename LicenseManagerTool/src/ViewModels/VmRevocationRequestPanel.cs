/*
 * Offline return request page: it saves the request text to a file the user picks and opens it.
 * Next goes to the confirm ID, and the suspend command closes without asking.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using Livet.Messaging.IO;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// 返却申請ページ。返却申請の文面をファイルに保存して開きます。
    /// </summary>
    internal class VmRevocationRequestPanel : VmRevocationContentPanel
    {
        public VmRevocationRequestPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        private void Back()
        {
        }

        public override ICommand NextCommand => Commands.ByAction(Next);
        private void Next()
        {
            // In the offline dialog this ID holds the ticket selection page.
            SetNextContent(RevocationContentID.RevocationConfirmPanel);
        }

        public ICommand RevocationRequestCommand => Commands.ByAction(RevocationRequest);
        private void RevocationRequest()
        {
            // The save dialog opens in the user's Documents folder.
            var message = Messenger.GetResponse(new SavingFileSelectionMessage("SaveFile")
            {
                Filter = Resources.TextFileFilter,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            });
            // A cancelled or empty selection writes nothing.
            if (message.Response == null || message.Response.Count() <= 0) return;
            // Only the first selected path is used.
            OutputMailText(message.Response[0], Resources.RevocationRequestMessage);
        }

        /// <summary>
        /// 確認なしで閉じ、返却を後で再開できるようにします。
        /// </summary>
        public ICommand SuspendCommand => Commands.ByAction(ForceClose);
    }
}
