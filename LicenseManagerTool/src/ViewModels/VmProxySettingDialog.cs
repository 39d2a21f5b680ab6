#if LICENSE_SETTING_TOOL
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
#else
using LicenseManagerTool.Models;
using LicenseManagerTool.Properties;
#endif
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using Livet.Messaging.Windows;
using System.Text;
using System.Windows;
using System.Windows.Input;

#if LICENSE_SETTING_TOOL
namespace LicenseSettingTool.ViewModels
#else
namespace LicenseManagerTool.ViewModels
#endif
{
    /// <summary>
    /// プロキシ設定ダイアログのコンテキストを保持するViewModelです。
    /// </summary>
    internal class VmProxySettingDialog : ViewModel
    {
        #region ProxyMode Properties

        /// <summary>
        /// プロキシのモードを取得または設定します。
        /// </summary>
        public EProxyMode ProxyMode
        {
            get => _proxySetting.ProxyMode;
            // Every IsEnabled flag depends on the mode, so each one is re-raised to refresh the
            // controls.
            set
            {
                _proxySetting.ProxyMode = value;
                RaisePropertyChanged(() => ProxyMode);
                RaisePropertyChanged(() => AddressIsEnabled);
                RaisePropertyChanged(() => PortIsEnabled);
                RaisePropertyChanged(() => UserIsEnabled);
                RaisePropertyChanged(() => PassIsEnabled);
                RaisePropertyChanged(() => ScripIsEnabled);
            }
        }

        /// <summary>
        /// アドレスのコントロールが有効かどうかを取得します。
        /// </summary>
        public bool AddressIsEnabled => ProxyMode == EProxyMode.USE;

        public string Address
        {
            get => _proxySetting.ProxyHost;
            set
            {
                _proxySetting.ProxyHost = value;
                RaisePropertyChanged(() => Address);
                RaisePropertyChanged(() => Port);
                RaisePropertyChanged(() => User);
                RaisePropertyChanged(() => Script);
            }
        }

        /// <summary>
        /// ポート番号のコントロールが有効かどうかを取得します。
        /// </summary>
        public bool PortIsEnabled => ProxyMode == EProxyMode.USE;

        public string Port
        {
            get => _Port;
            set => _Port = value;
        }
        /// <summary>
        /// The port is held as text so the box can show any input; it is converted only on save.
        /// </summary>
        public string _Port;

        /// <summary>
        /// ユーザ名のコントロールが有効かどうかを取得します。
        /// </summary>
        public bool UserIsEnabled => ProxyMode != EProxyMode.OFF;

        public string User
        {
            get => _proxySetting.ProxyUser;
            set => _proxySetting.ProxyUser = value;
        }

        /// <summary>
        /// パスワードのコントロールが有効かどうかを取得します。
        /// </summary>
        public bool PassIsEnabled => ProxyMode != EProxyMode.OFF;

        public string Password
        {
            get
            {
                if (_proxySetting.ProxyPassword != null)
                {
                    // Only the length is exposed to the view, so the real password is never bound
                    // back to the control.
                    return new string('●', _proxySetting.ProxyPassword.Length);
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (_proxySetting.ProxyPassword != null)
                {
                    // The box only ever holds mask characters plus whatever the user has just
                    // typed, so the stored password is rebuilt from length changes. With "abcd"
                    // stored the box shows four dots; typing one key gives a length of 5 and
                    // appends only the new fifth character, while deleting one gives a length of 3
                    // and keeps "abc".
                    if (value.Length < _proxySetting.ProxyPassword.Length)
                    {
                        _proxySetting.ProxyPassword = _proxySetting.ProxyPassword.Substring(0, value.Length);
                    }
                    else if (value.Length > _proxySetting.ProxyPassword.Length)
                    {
                        _proxySetting.ProxyPassword += value.Substring(_proxySetting.ProxyPassword.Length, value.Length - _proxySetting.ProxyPassword.Length);
                    }
                    else
                    {
                        // Same length, such as one masked character replaced: a mask character
                        // keeps the stored character at its place, any other is the new input.
                        var chars = value.ToCharArray();
                        for (var i = 0; i < chars.Length; i++)
                        {
                            if (chars[i] == '●')
                            {
                                chars[i] = _proxySetting.ProxyPassword[i];
                            }
                        }
                        _proxySetting.ProxyPassword = new string(chars);
                    }
                }
                else
                {
                    _proxySetting.ProxyPassword = value;
                }
                RaisePropertyChanged(() => Password);
            }
        }

        /// <summary>
        /// 自動構成スクリプトのコントロールが有効かどうかを取得します。
        /// </summary>

        public bool ScripIsEnabled => ProxyMode == EProxyMode.AUTO;

        public string Script
        {
            get => _proxySetting.ProxyPAC;
            set => _proxySetting.ProxyPAC = value;
        }

        #endregion

        /// <summary>
        /// The dialog edits a clone, so Cancel leaves the shared setting untouched; it is only
        /// swapped in by Setting.
        /// </summary>
        private ProxySetting _proxySetting = AppSetting.Instance.ProxySetting.Clone();

        public VmProxySettingDialog()
        {
            // Seeds the port text from the cloned setting, since Port does not read through to it.
            _Port = _proxySetting.ProxyPort.ToString();
        }

        #region Dialog Commands

        /// <summary>
        /// プロキシを設定を保存して画面を閉じる操作のコマンドを取得します。
        /// </summary>
        public ICommand SettingCommand => Commands.ByAction(() => Setting());
        private void Setting()
        {
            // Address and port are required only in USE mode; the other modes save without these
            // checks.
            if (ProxyMode == EProxyMode.USE)
            {
                StringBuilder sb = new StringBuilder();
                if (string.IsNullOrWhiteSpace(Address))
                {
                    sb.AppendLine(Resources.ProxyModeDialog_MsgAdd);
                }
                if (!int.TryParse(Port, out _))
                {
                    sb.AppendLine(Resources.ProxyModeDialog_MsgPort);
                }
                if (sb.Length > 0)
                {
                    ShowInformationDialog(sb.ToString(), "プロキシ設定", MessageBoxImage.Warning);
                    return;
                }
            }

            // An empty or non-numeric port falls back to 8080, which can only happen when mode is
            // not USE, since USE requires a numeric port first.
            if (int.TryParse(Port, out int iPort))
            {
                _proxySetting.ProxyPort = iPort;
            }
            else
            {
                _proxySetting.ProxyPort = 8080;
            }
            // The edited clone replaces the shared setting before it is saved, so a later Cancel
            // cannot undo it.
            AppSetting.Instance.ProxySetting = _proxySetting;
            AppSetting.Instance.SaveProxySetting();
            Close();
        }

        /// <summary>
        /// 画面を閉じる操作のコマンドを取得します。
        /// </summary>
        public ICommand CancelCommand => Commands.ByAction(() => Close());
        private void Close()
        {
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        #endregion
    }
}
