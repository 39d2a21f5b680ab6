/*
 * Ticket output page: it opens the Revocation folder next to the executable in Explorer and writes
 * the mail text there, and otherwise closes like the finish page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using LicenseManagerTool.Properties;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// 失効チケット出力ページ。出力フォルダーを開く操作と、送付用メール文面の作成を提供します。
    /// </summary>
    internal class VmRevocationTicketOutputPanel : VmRevocationFinishPanel
    {
        /// <summary>
        /// 失効チケットの出力フォルダー（実行ファイルと同じ場所の Revocation）。
        /// </summary>
        public string OutputDirectory => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Revocation"));

        public VmRevocationTicketOutputPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        public ICommand BrowseRevocationTicketCommand => Commands.ByAction(BrowseRevocationTicket);
        private void BrowseRevocationTicket()
        {
            // Explorer opens the folder given as its argument.
            Process.Start("EXPLORER.EXE", OutputDirectory);
        }

        public ICommand OutputMailFormatCommand => Commands.ByAction(OutputMailFormat);
        private void OutputMailFormat()
        {
            // Always writes email_format.txt in the output folder, replacing any earlier copy, and
            // then opens it.
            OutputMailText(Path.Combine(OutputDirectory, "email_format.txt"), Resources.RevocationFileSendMessage);
        }
    }
}
