/*
 * Backs the logging-settings dialog, where the user edits the log output switch and log level on a
 * copy of the stored logging settings. Applying writes that copy into the activation settings and
 * saves them. Then, when the SCP configuration file exists beside the executable, it copies the
 * logging values into that file and restarts the service if it is running. Cancel closes without
 * saving.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using Livet.Commands;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.IO;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// LoggingSetting ダイアログ ViewModel
    /// </summary>
    class VmLoggingSettingDialog : ViewModel
    {
        /// <summary>
        /// A clone, so edits made in the dialog are dropped on Cancel; only Setting hands it back
        /// to AppSetting.
        /// </summary>
        LoggingSetting _LoggingSetting = AppSetting.Instance.ActivationSetting.LoggingSetting.Clone();

        #region Property
        
        /// <summary>
        /// 機能ログファイル出力
        /// </summary>
        public ELogging Logging
        {
            get
            {
                return _LoggingSetting.Logging;
            }
            set
            {
                // Skipping equal values avoids a PropertyChanged notification that would change
                // nothing.
                if(_LoggingSetting.Logging == value)
                {
                    return;
                }
                _LoggingSetting.Logging = value;
                RaisePropertyChanged(() => Logging);
            }
        }
        /// <summary>
        /// 機能ログファイル出力レベル
        /// </summary>
        public ELogLevel LogLevel
        {
            get
            {
                return _LoggingSetting.LogLevel;
            }
            set
            {
                if (_LoggingSetting.LogLevel == value)
                {
                    return;
                }
                _LoggingSetting.LogLevel = value;
                RaisePropertyChanged(() => LogLevel);
            }
        }

        #endregion

        // コンストラクタ
        public VmLoggingSettingDialog()
        {
        }

        #region [適用]コマンド

        public ICommand SettingCommand
        {
            get
            {
                return Commands.ByAction(Setting);
            }
        }

        /// <summary>
        /// [適用]コマンドイベント処理です。                 
        /// </summary>
        private void Setting()
        {
            //ログ設定を保存
            AppSetting.Instance.ActivationSetting.LoggingSetting = _LoggingSetting;
            // The activation settings are saved before the SCP file is touched, so they persist
            // even if the steps below fail.
            AppSetting.Instance.SaveActivationSetting();

            var scpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.Instance.SCPFileName);
            if (File.Exists(scpFilePath))
            {
                // Any exception from load, save or restart is swallowed and the dialog still
                // closes. The restart runs only after the SCP file was saved, and only when the
                // service status reads Running.
                try
                {
                    SCPConfiguration scp = SCPConfiguration.Load(scpFilePath);
                    scp.LoggingSettings.Set(_LoggingSetting);
                    scp.Save(scpFilePath);


                    // サービスが稼働している場合は再起動
                    if (AppSetting.Instance.SCLAddOnStatus == ServiceStatus.Running)
                    {
                        AppSetting.Instance.RunSCPServiceModule("-restart");
                    }
                }
                catch
                {

                }

            }

            this.Close();
        }

        #endregion


        #region [キャンセル]コマンド

        public ICommand CancelCommand
        {
            get
            {
                return Commands.ByAction(Close);
            }
        }

        /// <summary>
        /// [キャンセル]コマンドイベント処理です。                 
        /// </summary>
        private void Close()
        {
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }
        #endregion    
    }
}
