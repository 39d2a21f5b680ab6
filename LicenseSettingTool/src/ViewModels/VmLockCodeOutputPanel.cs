/*
 * Backs the wizard step that exports this machine's lock code. OutputLockCode formats the code
 * into a message template, writes it to a file the user picks, and then opens that file. Back
 * returns to the deployment-type panel and Next goes to the license-file panel, both always
 * enabled. Suspend records a suspended flag in AppSetting and closes the dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.IO;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.ViewModels
{
    internal class VmLockCodeOutputPanel : VmActivationContentPanel
    {
        public VmLockCodeOutputPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        public override ICommand BackCommand
          => Commands.ByAction(Back);

        private void Back()
        {
            SetPrevContent(EActivationContentID.DeploymentTypeSelectPanel);
        }

        public override ICommand NextCommand
          => Commands.ByAction(Next);

        private void Next()
        {
            SetNextContent(EActivationContentID.LicenseFileSelectPanel);
        }

        public ICommand OutputLockCodeCommand
          => Commands.ByAction(OutputLockCode);

        private void OutputLockCode()
        {
            var filter = Resources.TextFileFilter;
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Raises the save dialog keyed "SaveFile", which starts in the user's Documents
            // folder.
            var response = Messenger.GetResponse(new SavingFileSelectionMessage("SaveFile")
            {
                Filter = filter,
                InitialDirectory = initialDirectory
            });
            // If the dialog is cancelled, nothing is written.
            if (response.Response == null || response.Response.Count() <= 0)
            {
                return;
            }
            var filePath = response.Response[0];
            var lockCode = SentinelLicenseUtil.GetLockCode();
            try
            {
                // Passing append false overwrites any existing file, and Encoding.Unicode writes
                // UTF-16 with a byte order mark.
                using (var sw = new StreamWriter(filePath, false, Encoding.Unicode))
                {
                    var body = string.Format(Resources.OutputLockCodeMessage, lockCode);
                    sw.Write(body);
                }
            }
            catch
            {
                // Any write error ends here with an error dialog, so the file is never opened.
                var msg = Resources.ErrorMsg_SaveMailFormatFailed;
                var caption = Resources.ActivationDialogTitle;
                ShowInformationDialog(msg, caption, MessageBoxImage.Error);
                return;
            }
            try
            {
                // A failure to open the file only shows the open error; the written file stays in
                // place.
                Process.Start(filePath);
            }
            catch
            {
                var msg = Resources.ErrorMsg_OpenMailFormatFailed;
                var caption = Resources.ActivationDialogTitle;
                ShowInformationDialog(msg, caption, MessageBoxImage.Error);
                return;
            }
        }
        public ICommand SuspendCommand
          => Commands.ByAction(Suspend);

        private void Suspend()
        {
            AppSetting.Instance.SetSuspendedFlag();
            ForceClose();
        }
    }
}
