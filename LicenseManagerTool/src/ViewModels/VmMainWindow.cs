/*
 * Backs the main window of the license tool: it covers service start, stop and restart,
 * activation, revocation, cloud sync and license update, proxy, activation and logging setting
 * dialogs, a license detail dialog and entitlement ID copy. Most commands act on the shared
 * AppSetting.Instance and then call UpdateStatusAsync or Initialize, so the window reflects what
 * the dialog just shown changed. Commands are enabled by DeploymentType: activation only while
 * NotSet, revocation whenever it is set, sync and update only for Cloud, activation settings for
 * anything but Cloud. HostNameColorFlag is re-raised whenever ManagerHostName changes.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using Livet.Commands;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// メイン画面 ViewModel
    /// </summary>
    class VmMainWindow : ViewModel
    {
        #region Property

        /// <summary>
        /// アプリケーションバージョン
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                var localVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return $"{localVersion.ProductMajorPart}.{localVersion.ProductMinorPart}.{localVersion.ProductBuildPart}";
            }
        }

        #endregion

        //コンストラクタ
        public VmMainWindow()
        {
            // The listener forwards ManagerHostName changes on AppSetting.Instance as a
            // HostNameColorFlag change, so the view re-reads the flag. Adding it to
            // CompositeDisposable detaches it when the view model is disposed.
            CompositeDisposable.Add(new PropertyChangedEventListener(AppSetting.Instance)
            {
                {() => AppSetting.Instance.ManagerHostName, (sender, e)=> RaisePropertyChanged(()=>HostNameColorFlag)},
            });
        }

        #region [サービス開始]コマンド

        public ICommand StartServiceCommand
        {
            get
            {
                return Commands.ByAction(StartService);
            }
        }

        /// <summary>
        /// [サービス開始]コマンドイベント処理です。                 
        /// </summary>
        private async void StartService()
        {
            // As an async void handler, the command returns at the first await that yields, and
            // the service call finishes later.
            await AppSetting.Instance.StartServiceAsync();
        }

        #endregion       

        #region [サービス停止]コマンド

        public ICommand StopServiceCommand
        {
            get
            {
                return Commands.ByAction(StopService);
            }
        }

        /// <summary>
        /// [サービス停止]コマンドイベント処理です。                 
        /// </summary>
        private async void StopService()
        {
            await AppSetting.Instance.StopServiceAsync();
        }

        #endregion

        #region [サービス再起動]コマンド

        public ICommand RestartServiceCommand
        {
            get
            {
                return Commands.ByAction(RestartService);
            }
        }

        /// <summary>
        /// [サービス再起動]コマンドイベント処理です。                 
        /// </summary>
        private async void RestartService()
        {
            // Start runs only when StopServiceAsync reports true; a false result skips the start.
            if(await AppSetting.Instance.StopServiceAsync())
            {
                await AppSetting.Instance.StartServiceAsync();
            }
        }

        #endregion

        #region [LicenseManager バージョン表示]コマンド

        public ICommand ShowManagerVersionCommand
        {
            get
            {
                return Commands.ByAction(ShowManagerVersion);
            }
        }

        /// <summary>
        /// [LicenseManager バージョン表示]コマンドイベント処理です。                 
        /// </summary>
        private void ShowManagerVersion()
        {
            // The version text is whatever AppSetting.Instance.ManagerVersion holds, appended to a
            // fixed prefix.
            string message = "Sentinel RMS License Manager Version " + AppSetting.Instance.ManagerVersion;
            string caption = Resources.RMSServiceVersionCaption;
            ShowInformationDialog(message, caption, MessageBoxImage.Asterisk);
        }

        #endregion


        #region [アクティベーション]コマンド

        public ICommand ActivationCommand
        {
            get
            {
                // Activation and Revocation have complementary can-execute tests (NotSet versus
                // not NotSet), so exactly one of them is enabled at any time.
                return Commands.ByAction(Activation, () => AppSetting.Instance.DeploymentType == DeploymentType.NotSet);
            }
        }

        /// <summary>
        /// [アクティベーション]コマンドイベント処理です。                 
        /// </summary>
        private async void Activation()
        {
            // The status refresh runs once Raise returns, so it picks up what the activation
            // wizard changed.
            Messenger.Raise(new TransitionMessage("Activation"));

            //ライセンス更新
            await AppSetting.Instance.UpdateStatusAsync();
        }

        #endregion

        #region [失効]コマンド

        public ICommand RevocationCommand
        {
            get
            {
                return Commands.ByAction(Revocation, () => AppSetting.Instance.DeploymentType != DeploymentType.NotSet);
            }
        }

        /// <summary>
        /// [失効]コマンドイベント処理です。                
        /// </summary>
        private async void Revocation()
        {
            // オフラインの場合
            if (AppSetting.Instance.DeploymentType == DeploymentType.OnPremise)
            {
                // ライセンスが有効な場合はオフライン返却処理をする
                if (AppSetting.Instance.ProductLicenseInfoList.Any(p => p.LicenseState == ELicenseState.Activated))
                {
                    // Here the state is read per product (ProductLicenseInfo.LicenseState), not
                    // per license as the license-file panel does. Any Activated product sends the
                    // user through the offline revocation wizard.
                    Messenger.Raise(new TransitionMessage("OfflineRevocation"));
                    
                }
                else
                {
                    // 期限切ライセンスのみが存在する場合は、失効確認メッセージを表示する
                    if (AppSetting.Instance.ProductLicenseInfoList.Any(p => p.LicenseState == ELicenseState.Expired))
                    {
                        // Reached only when no product is Activated and at least one is Expired;
                        // the user must confirm before expired licenses are uninstalled.
                        string message = Properties.Resources.RevocationLicense_LicenseExpiredMsg;
                        string caption = Properties.Resources.RevocationDialogTitle;
                        bool? returnvalue = ShowConfirmationDialog(message, caption, MessageBoxImage.Question);
                        if (returnvalue == true)
                        {
                            try
                            {
                                await SentinelLicenseUtil.UninstallExpiredLicenseAsync();
                            }
                            catch (telsalia.licensing.LicensingException ex)
                            {
                                // Only LicensingException is reported, with its status and
                                // message; other exceptions are not caught here.
                                message = string.Format(Properties.Resources.LicenseDeleteError, ex.Status, ex.Message);
                                ShowInformationDialog(message, caption, System.Windows.MessageBoxImage.Hand);
                            }
                        }

                    }
                    else
                    {
                        // With no Activated and no Expired product, the offline revocation wizard
                        // opens anyway.
                        Messenger.Raise(new TransitionMessage("OfflineRevocation"));
                    }
                }

            }
            // クラウドの場合
            else if(AppSetting.Instance.DeploymentType == DeploymentType.Cloud)
            {
                // Cloud deployments always go through the online revocation wizard; NotSet cannot
                // reach here because the command is disabled then.
                Messenger.Raise(new TransitionMessage("OnlineRevocation"));              
            }

            // Runs after every branch, including a declined confirmation, so the window always
            // refreshes.
            await AppSetting.Instance.UpdateStatusAsync();
        }

        #endregion

        #region [ライセンス同期(任意実行)]コマンド
        
        public ICommand SyncCloudCommand
        {
            get
            {
                // SyncCloud and UpdateLicense are both enabled only for Cloud deployments.
                return Commands.ByAction(SyncCloud,()=> AppSetting.Instance.DeploymentType == DeploymentType.Cloud);
            }
        }
        /// <summary>
        /// [ライセンス同期(任意実行)]コマンドイベント処理です。                 
        /// </summary>
        private async void SyncCloud()
        {
            // The service module runs synchronously before the first await, and its return code
            // alone decides the message. 0 means success, and any other value, such as 3, is shown
            // as an unknown error with that code. The status is refreshed either way.
            var returnValue = AppSetting.Instance.RunSCPServiceModule("-fr");
            if(returnValue == 0)
            {
                string message = string.Format(Properties.Resources.SyncCloudResult_NoError, returnValue);
                ShowInformationDialog(message, Properties.Resources.MainWindowTitle, MessageBoxImage.Asterisk);
            }
            else
            {
                string message = string.Format(Properties.Resources.SyncCloudResult_UnknownError, returnValue);
                ShowInformationDialog(message, Properties.Resources.MainWindowTitle, MessageBoxImage.Error);
            }

            // ライセンス更新
            await AppSetting.Instance.UpdateStatusAsync();
        }
        #endregion
        #region [ライセンス更新（任意実行）]コマンド

        public ICommand UpdateLicenseCommand
        {
            get
            {
                return Commands.ByAction(UpdateLicense, () => AppSetting.Instance.DeploymentType == DeploymentType.Cloud);
            }
        }
        private async void UpdateLicense()
        {
            // An EntitlementID of "-" selects a cloud sync instead of the update wizard;
            // CopyEIDCommand stays disabled for the same value.
            if(AppSetting.Instance.EntitlementID == "-")
            {
                //クラウドライセンス更新
                int returnValue = AppSetting.Instance.RunSCPServiceModule("-fr");
                // This notice is shown before the sync result whatever the return code, so the
                // user sees two message boxes in a row.
                ShowInformationDialog(Properties.Resources.UpdateLicense_ErrorMsg, Resources.MainWindowTitle, MessageBoxImage.Information);    
                if (returnValue == 0)
                {
                    //同期正常終了
                    string message = string.Format(Resources.SyncCloudResult_NoError, returnValue);
                    ShowInformationDialog(message, Resources.MainWindowTitle, MessageBoxImage.Asterisk);
                }
                else
                {
                    //同期処理が何らかの理由で異常終了
                    string message = string.Format(Resources.SyncCloudResult_UnknownError, returnValue);
                    ShowInformationDialog(message, Resources.MainWindowTitle, MessageBoxImage.Error);
                }

                //ステータス更新
                await AppSetting.Instance.UpdateStatusAsync();
            }
            else
            {
                // Any other EntitlementID opens the update activation wizard, and the status is
                // refreshed afterwards.
                Messenger.Raise(new TransitionMessage("UpdateActivation"));

                //ライセンス更新
                await AppSetting.Instance.UpdateStatusAsync();
            }
        }
        #endregion
        #region [プロキシ環境設定]コマンド

        public ICommand ProxySettingCommand
        {
            get
            {
                return Commands.ByAction(ProxySetting);
            }
        }

        /// <summary>
        /// [プロキシ環境設定]コマンドイベント処理です。                 
        /// </summary>
        private void ProxySetting()
        {
            Messenger.Raise(new TransitionMessage("ProxySetting"));

            // Reloads AppSetting once the dialog's Raise returns, so proxy values it saved are
            // read back.
            AppSetting.Instance.Initialize();
        }

        #endregion

        #region [更新]コマンド

        /// <summary>
        /// Refresh only updates license status; unlike the setting dialogs, it does not call
        /// Initialize.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return Commands.ByAction(Refresh);
            }
        }

        /// <summary>
        /// [更新]コマンドイベント処理です。                 
        /// </summary>
        private async void Refresh()
        {
            //ライセンス更新
            await AppSetting.Instance.UpdateStatusAsync();
            
        }

        #endregion

        #region ライセンス使用情報

        #region [ライセンス使用情報表示]コマンド

        public ICommand ShowClientInfoCommand
        {
            get
            {
                return Commands.ByAction<object>(ShowClientInfo);
            }
        }

        /// <summary>
        /// [ライセンス使用情報表示]コマンドイベント処理です。
        /// </summary>
        /// <param name="param">Click対象</param>
        private void ShowClientInfo(object param)
        {
            // A parameter that is not a LicenseStateInfo becomes null, and the dialog's properties
            // all dereference it.
            VmLicenseStateInfoDialog vm = new VmLicenseStateInfoDialog(param as LicenseStateInfo);
            Messenger.Raise(new TransitionMessage(vm, "LicenseStateInfo"));
        }

        #endregion

        #region [製品認識キー コピー]コマンド

        public ICommand CopyEIDCommand
        {
            get
            {
                return Commands.ByAction(CopyEID, () => AppSetting.Instance.EntitlementID != "-");
            }
        }

        /// <summary>
        /// [製品認識キー コピー]コマンドイベント処理です。                 
        /// </summary>
        private void CopyEID()
        {
            // Clipboard access can fail, for instance when another process holds the clipboard.
            // Any exception becomes the failure message instead of propagating.
            try
            {
                System.Windows.Clipboard.SetText(AppSetting.Instance.EntitlementID);
                string message = Properties.Resources.EntitlementID_CopySucceeded_Msg;
                ShowInformationDialog(message, Resources.MainWindowTitle, System.Windows.MessageBoxImage.Asterisk);
            }
            catch (Exception)
            {
                string message = Properties.Resources.EntitlementID_CopyFailed_Msg;
                ShowInformationDialog(message, Resources.MainWindowTitle, System.Windows.MessageBoxImage.Error);
            }
        }
        #endregion

        #endregion

        #region [アクティベーション設定]コマンド

        public ICommand ShowActivationSettingDialogCommand
        {
            get
            {
                // Disabled for Cloud deployments; NotSet and OnPremise may open the activation
                // settings.
                return Commands.ByAction(ShowActivationSettingDialog, () => AppSetting.Instance.DeploymentType != DeploymentType.Cloud);
            }
        }

        /// <summary>
        /// [アクティベーション設定]コマンドイベント処理です。                 
        /// </summary>
        private void ShowActivationSettingDialog()
        {
            Messenger.Raise(new TransitionMessage("ActivationSetting"));

            //AppSetting設定の最新化
            AppSetting.Instance.Initialize();

        }

        #endregion

        #region [機能ログ設定]コマンド

        public ICommand ShowLoggingSettingDialogCommand
        {
            get
            {
                return Commands.ByAction(ShowLoggingSettingDialog);
            }
        }

        /// <summary>
        /// [機能ログ設定]コマンドイベント処理です。                 
        /// </summary>
        private void ShowLoggingSettingDialog()
        {
            // Initialize after Raise reloads AppSetting, so logging values saved by the dialog are
            // read back.
            Messenger.Raise(new TransitionMessage("LoggingSetting"));

            //AppSetting設定の最新化
            AppSetting.Instance.Initialize();

        }

        #endregion

        #region サーバ名色変更

        /// <summary>
        /// ライセンスマネージャーホスト名色判断フラグ
        /// </summary>
        public bool HostNameColorFlag
        {
            // True means the host name is acceptable: empty or null, or made only of ASCII
            // letters, digits, hyphen, dot and underscore. Example: "lic-srv01.local" gives true,
            // while a name with a space or non-ASCII letters gives false.
            get
            {
                if (string.IsNullOrEmpty(AppSetting.Instance.ManagerHostName))
                {
                    //未指定は白帯で表示
                    return true;
                }
                else
                {
                    //半角英数字/ハイフン/ドットの確認
                    return Regex.IsMatch(AppSetting.Instance.ManagerHostName, "^[0-9a-zA-Z-._]+$");
                }
            }
        }

        #endregion
    }
}
