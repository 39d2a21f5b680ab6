/*
 * First step of offline revocation. The user can save a revocation request text listing the in-use
 * entitlement IDs and have it opened, go on with Next to the panel registered under the confirm
 * id, or leave at once with Suspend. Back is always disabled.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using Livet.Messaging;
using Livet.Messaging.IO;

namespace LicenseSettingTool.ViewModels
{
    internal class VmRevocationRequestPanel : VmRevocationContentPanel
    {
        public VmRevocationRequestPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        private string GetEntitlementIDs()
        {
            StringBuilder message = new StringBuilder();
            bool first = true;
            // Only InUse licenses are listed, each ID once, joined by ", ": InUse E1, E2, E1 gives
            // "E1, E2", and none gives an empty string.
            foreach (var entitlementID in AppSetting.Instance.ProductLicenseInfoList.Where(p => p.LicenseState == NAZCA5.License.Models.Enums.ELicenseState.InUse).Select(p => p.EntitlementID).Distinct())
            {
                if (first)
                    first = false;
                else
                    message.Append(", ");
                message.Append(entitlementID);
            }
            return message.ToString();
        }

        #region BackCommand
        public override System.Windows.Input.ICommand BackCommand
        {
            get
            {
                return Commands.ByAction(Back, () => false);
            }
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

        private void Back()
        {
            // do nothing
        }

        private void Next()
        {
            SetNextContent(ERevocationContentID.RevocationConfirmPanel);
        }
        #endregion

        #region RevocationRequestCommand

        public System.Windows.Input.ICommand RevocationRequestCommand
        {
            get
            {
                return Commands.ByAction(RevocationRequest);
            }
        }

        private void RevocationRequest()
        {
            SavingFileSelectionMessage res;
            var filter = Resources.TextFileFilter;
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Asks the view for a save location through the "SaveFile" messenger key, starting in
            // the user's Documents folder.
            res = Messenger.GetResponse(new SavingFileSelectionMessage("SaveFile")
            {
                Filter = filter,
                InitialDirectory = initialDirectory
            });

            // A canceled dialog leaves nothing written; only the first returned path is used.
            if (res.Response == null || res.Response.Count() <= 0)
                return;
            var filePath = res.Response[0];

            string strEntitlementIDs = GetEntitlementIDs();

            try
            {
                // Overwrites any existing file and writes UTF-16 text, since append is false and
                // the encoding is Encoding.Unicode.
                using (var sw = new StreamWriter(filePath, false, Encoding.Unicode))
                {
                    var message = string.Format(Resources.RevocationRequestMessage, strEntitlementIDs);
                    sw.Write(message);
                }
            }
            catch
            {
                // On a write failure the file is not opened.
                ShowInformationDialog(Resources.ErrorMsg_SaveMailFormatFailed, Resources.RevocationDialogTitle, MessageBoxImage.Error);
                return;
            }

            try
            {
                // Opens the saved file with the program the shell associates with it; if that
                // fails, the file stays saved and only an error dialog is shown.
                Process.Start(filePath);
            }
            catch
            {
                ShowInformationDialog(Resources.ErrorMsg_OpenMailFormatFailed, Resources.RevocationDialogTitle, MessageBoxImage.Error);
            }
        }

        #endregion

        #region SuspendCommand

        public System.Windows.Input.ICommand SuspendCommand
        {
            get
            {
                return Commands.ByAction(Suspend);
            }
        }

        private void Suspend()
        {
            // Leaves without the confirmation dialog, interrupting this panel and marking the
            // dialog closable first.
            ForceClose();
        }

        #endregion
    }
}
