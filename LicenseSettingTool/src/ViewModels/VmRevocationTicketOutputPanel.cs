/*
 * Final panel of the revocation flow. Back and Cancel are disabled, and Next closes the panel. It
 * can open the "Revocation" folder under the executable's directory in Explorer. It can also write
 * a mail template listing the entitlement IDs of licenses in the Renew state, then open that
 * template.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// 失効チケット出力パネルのViewModel
    /// </summary>
    internal class VmRevocationTicketOutputPanel :
        VmRevocationContentPanel
    {
        public override bool IsCancelEnabled => false;
        /// <summary>
        /// Together with the disabled Cancel, this makes Close the way out of the panel.
        /// </summary>
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Close;
        /// <summary>
        /// This is recomputed on every read, and GetFullPath normalizes the combined path.
        /// </summary>
        public string OutputDirectory =>
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Revocation"));
        /// <summary>
        /// The ticket file name is taken from the inherited Description.
        /// </summary>
        public string RevocationTicketPath => Path.Combine(OutputDirectory, Description);

        public VmRevocationTicketOutputPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        #region 戻るボタン

        /// <summary>
        /// 戻る。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);
        /// <summary>
        /// This body stays empty because BackCommand's can-execute predicate always returns false.
        /// </summary>
        private void Back()
        {
        }

        #endregion 戻るボタン

        #region 次へボタン

        /// <summary>
        /// 次へ
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(Next);
        private void Next()
        {
            Close();
        }

        #endregion 次へボタン

        #region フォルダオープン

        public ICommand BrowseRevocationTicketCommand => Commands.ByAction(BrowseRevocationTicket);
        private void BrowseRevocationTicket()
        {
            // Explorer receives the output folder path as its argument.
            Process.Start("EXPLORER.EXE", OutputDirectory);
        }

        #endregion フォルダオープン

        #region メールフォーマット作成

        public ICommand OutputMailFormatCommand => Commands.ByAction(OutputMailFormat);
        private void OutputMailFormat()
        {
            // The template is written beside the tickets and replaced on each run, because append
            // is false.
            string mailFormatPath = Path.Combine(OutputDirectory, "email_format.txt");
            // The IDs are gathered outside the try block, so an exception while reading settings
            // does not show the save-failure dialog.
            string entitlementIDs = GetEntitlementIDs();

            try
            {
                // Encoding.Unicode writes UTF-16 little-endian with a byte order mark.
                using (StreamWriter sw = new StreamWriter(mailFormatPath, false, Encoding.Unicode))
                {
                    // The resource text's {0} placeholder receives the comma-joined IDs.
                    string mailFormat = string.Format(Resources.RevocationFileSendMessage, entitlementIDs);
                    sw.Write(mailFormat);
                }
            }
            catch
            {
                string message = Resources.ErrorMsg_SaveMailFormatFailed;
                string title = Resources.RevocationDialogTitle;
                ShowInformationDialog(message, title, MessageBoxImage.Error);
                // Returning here skips the open step when the file could not be written.
                return;
            }

            try
            {
                // Starting a process on a .txt path opens it with the shell's associated
                // application.
                Process.Start(mailFormatPath);
            }
            catch
            {
                string message = Resources.ErrorMsg_OpenMailFormatFailed;
                string title = Resources.RevocationDialogTitle;
                ShowInformationDialog(message, title, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Example: Renew licenses with IDs "A", "B", "A" give "A, B", because Distinct keeps
        /// first-occurrence order. If no license is in the Renew state, the result is an empty
        /// string.
        /// </summary>
        private string GetEntitlementIDs()
        {
            StringBuilder sb = new StringBuilder();
            // The flag keeps ", " off the front, so the separator appears only between IDs.
            bool isFirst = true;

            var entitlementIDs = AppSetting.Instance.ProductLicenseInfoList
                .Where(p => p.LicenseState == NAZCA5.License.Models.Enums.ELicenseState.Renew)
                .Select(p => p.EntitlementID)
                .Distinct();

            foreach (string id in entitlementIDs)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.Append(", ");
                }

                sb.Append(id);
            }

            return sb.ToString();
        }

        #endregion メールフォーマット作成
    }
}
