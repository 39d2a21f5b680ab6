/*
 * Runs the lock-code step of the activation wizard. From here the user can write the license
 * server's lock code into a text file of their choice and open it, mark the tool suspended and
 * close, or move back to deployment-type selection or on to license-file selection. Back and Next
 * have no can-execute test, so both are always enabled here.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using Livet.Commands;
using Livet.Messaging.IO;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    class VmLockCodeOutputPanel : VmActivationContentPanel
    {
        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="owner">アクティベーションパネル</param>
        public VmLockCodeOutputPanel(IActivationPanelOwner owner) : base(owner)
        { }

        #region [戻る]コマンド

        public override ICommand BackCommand
        {
            get { return Commands.ByAction(this.Back); }
        }

        /// <summary>
        ///  [戻る]コマンドの処理です。
        /// </summary>
        private void Back()
        {
            // DeploymentTypeSelectPanel 画面に戻る
            SetPrevContent(ActivationContentID.DeploymentTypeSelectPanel);
        }

        #endregion

        #region [次へ]コマンド

        public override ICommand NextCommand
        {
            get { return Commands.ByAction(Next); }
        }

        /// <summary>
        ///  [次へ]コマンドの処理です。
        /// </summary>
        private void Next()
        {
            // Forward from here always leads to LicenseFileSelectPanel. That panel's Back returns
            // here for every deployment type other than OnPremise.
            SetNextContent(ActivationContentID.LicenseFileSelectPanel);
        }

        #endregion

        #region [バックアップライセンス作成]コマンド

        public ICommand OutputLockCodeCommand
        {
            get { return Commands.ByAction(OutputLockCode); }
        }

        /// <summary>
        /// [バックアップライセンス作成]コマンド イベント処理
        /// </summary>
        private void OutputLockCode()
        {
            string fileFilter = Properties.Resources.TextFileFilter;
            string fileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The save dialog runs first; a cancel or an empty response returns before the lock
            // code is fetched or any file is touched.
            var message = this.Messenger.GetResponse(
                new SavingFileSelectionMessage("SaveFile")
                {
                    Filter = fileFilter,
                    InitialDirectory = fileDirectory
                });

            if (message.Response == null || message.Response.Count() <= 0)
            {
                return;
            }

            var licenseFileName = message.Response[0];

            // LicenseServer のlockcode 取得
            string lockCode = SentinelLicenseUtil.GetLockCode(AppSetting.Instance.ManagerAddress);

            //バックアップライセンスファイル作成
            try
            {
                // The lock code is fetched outside both try blocks, so a failure there is not
                // reported by these dialogs. The writer overwrites any existing file (append is
                // false) and writes UTF-16 text.
                using (StreamWriter writer = new StreamWriter(licenseFileName, false, Encoding.Unicode))
                {
                    //メール本文作成
                    string bodyText = string.Format(Properties.Resources.OutputLockCodeMessage, lockCode);
                    writer.Write(bodyText);
                }
            }
            catch
            {
                // A failed write returns here, so the open step below never runs on a file that
                // was not written.
                string mailErrorMessage = Properties.Resources.ErrorMsg_SaveMailFormatFailed;
                string caption = Properties.Resources.ActivationDialogTitle;
                ShowInformationDialog(mailErrorMessage, caption, System.Windows.MessageBoxImage.Hand);
                return;
            }

            //出力したファイルを既定のアプリで開く
            try
            {
                // A failure here only shows a message; the file written above is kept.
                Process.Start(licenseFileName);
            }
            catch
            {
                string mailErrorMessage = Properties.Resources.ErrorMsg_OpenMailFormatFailed;
                string caption = Properties.Resources.ActivationDialogTitle;
                ShowInformationDialog(mailErrorMessage, caption, System.Windows.MessageBoxImage.Hand);
            }
        }

        #endregion

        #region [休止状態設定]コマンド

        public ICommand SuspendCommand
        {
            get { return Commands.ByAction(Suspend); }
        }

        /// <summary>
        /// [休止状態設定]コマンド イベント処理
        /// </summary>
        private void Suspend()
        {
            // The suspended flag is recorded before ForceClose, so it is already set when the
            // wizard closes.
            AppSetting.Instance.SetSuspendedFlag();
            ForceClose();
        }

        #endregion

    }
}
