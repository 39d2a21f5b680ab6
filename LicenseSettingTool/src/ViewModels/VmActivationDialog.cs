/*
 * Hosts the activation wizard. It owns the shared state that every page reads and writes,
 * registers one instance of each page keyed by content ID, and swaps the displayed page when a
 * page navigates. The constructor picks the starting page and its defaults from the activation
 * mode and the persisted application settings. SetContent ends the outgoing page, optionally
 * initializes the incoming one, starts it, and recomputes CanClose. CanClose becomes true only on
 * the two finish pages or when closing is forced or confirmed. Closing itself is requested from
 * the view through a window-action message.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.Messaging;
using Livet.Messaging.Windows;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System.Collections.ObjectModel;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// ライセンス有効化・認証オーナーダイアログ
    /// </summary>
    internal class VmActivationDialog : ViewModel
        , IActivationPanelOwner
    {
        #region プロパティ

        /// <summary>
        /// ダイアログを閉じることができるかを示す値を取得します。
        /// </summary>
        public bool CanClose
        {
            // Changed only within this class, by SetContent, ForceClose and CloseCanceledCallback.
            get => _canClose;
            private set
            {
                if (_canClose != value)
                {
                    _canClose = value;
                    RaisePropertyChanged(() => CanClose);
                }
            }
        }

        /// <summary>
        /// ダイアログの遷移方向を取得します。
        /// </summary>
        public ETransitionDirection TransitionDirection
        {
            get => _transitionDirection;
            set
            {
                if (_transitionDirection == value)
                {
                    return;
                }

                _transitionDirection = value;
                RaisePropertyChanged(() => TransitionDirection);
            }
        }

        /// <summary>
        /// 表示するコンテンツを取得または設定を行います。
        /// </summary>
        public VmActivationContentPanel Content
        {
            get => _content;
            set
            {
                if (_content == value)
                {
                    return;
                }

                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        /// <summary>
        /// 認証方式を取得または設定を行います。
        /// </summary>
        public EActivationMode ActivationMode
        {
            get => _activationMode;
            set
            {
                if (_activationMode == value)
                {
                    return;
                }

                _activationMode = value;
                RaisePropertyChanged(() => ActivationMode);
            }
        }

        /// <summary>
        /// ライセンス種別を取得または設定します。
        /// </summary>
        public ELicenseType LicenseType
        {
            get => _licenseType;
            set
            {
                if (_licenseType == value)
                {
                    return;
                }

                _licenseType = value;
                RaisePropertyChanged(() => LicenseType);
            }
        }

        /// <summary>
        /// デプロイ方式を取得または設定を行います。
        /// </summary>
        public EDeploymentType DeploymentType
        {
            get => _deploymentType;
            set
            {
                if (_deploymentType == value)
                {
                    return;
                }

                _deploymentType = value;
                RaisePropertyChanged(() => DeploymentType);
            }
        }

        /// <summary>
        /// ライセンスファイル名（フルパス）を取得または設定を行います。
        /// </summary>
        public string LicenseFilePath
        {
            get => _licenseFilePath;
            set
            {
                if (_licenseFilePath == value)
                {
                    return;
                }

                _licenseFilePath = value;
                RaisePropertyChanged(() => LicenseFilePath);
            }
        }

        /// <summary>
        /// エンタイトルメントIDを取得または設定を行います。
        /// </summary>
        public string EntitlementID
        {
            get => _entitlementID;
            set
            {
                if (_entitlementID == value)
                {
                    return;
                }

                _entitlementID = value;
                RaisePropertyChanged(() => EntitlementID);
            }
        }

        /// <summary>
        /// ライセンス情報リストを取得または設定を行います。
        /// </summary>
        public ObservableCollection<ProductLicenseInfo> ProductLicenseInfoList
        {
            // Keeps the one collection instance created with the dialog and replaces its contents,
            // so anything bound to the collection receives Clear and Add notifications rather than
            // a new reference. The value must not be null, since the foreach would throw. A
            // property change is raised even when the new contents equal the old ones.
            get => _productLicenseInfoList;
            set
            {
                _productLicenseInfoList.Clear();
                foreach (var item in value)
                {
                    _productLicenseInfoList.Add(item);
                }

                RaisePropertyChanged(() => ProductLicenseInfoList);
            }
        }

        #endregion

        #region フィールド

        /// <summary>
        /// コンテンツリスト
        /// </summary>
        private readonly Dictionary<EActivationContentID, VmActivationContentPanel> _contents = new Dictionary<EActivationContentID, VmActivationContentPanel>();

        /// <summary>
        /// ダイアログを閉じることができるかを示す値を格納
        /// </summary>
        private bool _canClose;

        /// <summary>
        /// 表示するコンテンツ
        /// </summary>
        private VmActivationContentPanel _content;

        /// <summary>
        /// ダイアログの遷移方向
        /// </summary>
        private ETransitionDirection _transitionDirection = ETransitionDirection.ToLeft;

        /// <summary>
        /// 認証方式
        /// </summary>
        private EActivationMode _activationMode;

        /// <summary>
        /// ライセンス種別を格納
        /// </summary>
        private ELicenseType _licenseType = ELicenseType.Subscription;

        /// <summary>
        /// デプロイ方式を格納
        /// </summary>
        private EDeploymentType _deploymentType = EDeploymentType.Cloud;

        /// <summary>
        /// ライセンスファイル名（フルパス）を格納
        /// </summary>
        private string _licenseFilePath = string.Empty;

        /// <summary>
        /// エンタイトルメントIDを格納
        /// </summary>
        private string _entitlementID = string.Empty;

		/// <summary>
		/// ライセンス情報リストを格納
		/// </summary>
		private readonly ObservableCollection<ProductLicenseInfo> _productLicenseInfoList = new ObservableCollection<ProductLicenseInfo>();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VmActivationDialog() : this(EActivationMode.Activation)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="activationMode">認証モード</param>
        public VmActivationDialog(EActivationMode activationMode)
        {
            // Pages read this mode through the owner, for example to detect a trial or to decide
            // on update handling after activation.
            ActivationMode = activationMode;

            //コンテンツリストにパネルを登録
            _contents.Add(EActivationContentID.LicenseTypeSelectPanel, new VmLicenseTypeSelectPanel(this));
            // Each page gets this dialog as its owner, so all nine share the state held here;
            // SetContent looks pages up in this dictionary by ID.
            _contents.Add(EActivationContentID.DeploymentTypeSelectPanel, new VmDeploymentTypeSelectPanel(this));
            _contents.Add(EActivationContentID.LockCodeOutputPanel, new VmLockCodeOutputPanel(this));
            _contents.Add(EActivationContentID.LicenseFileSelectPanel, new VmLicenseFileSelectPanel(this));
            _contents.Add(EActivationContentID.EntitlementIDInputPanel, new VmEntitlementIDInputPanel(this));
            _contents.Add(EActivationContentID.LicenseConfirmPanel, new VmLicenseConfirmPanel(this));
            _contents.Add(EActivationContentID.ActivationFinishPanel, new VmActivationFinishPanel(this));
            _contents.Add(EActivationContentID.FloatingServerSettingPanel, new VmFloatingServerSettingPanel(this));
            _contents.Add(EActivationContentID.FloatingServerFinishPanel, new VmFloatingServerFinishPanel(this));

            // Update mode reuses the entitlement ID saved in the application settings and opens
            // the confirmation page directly for a cloud subscription. Initialize is called here
            // by hand because Content is assigned without SetContent, and Start is not run for
            // this first page.
            if (activationMode == EActivationMode.Update)
            {
				LicenseType = ELicenseType.Subscription;
				DeploymentType = EDeploymentType.Cloud;
                EntitlementID = AppSetting.Instance.EntitlementID;
                Content = _contents[EActivationContentID.LicenseConfirmPanel];
                Content.Initialize();
            }
            else if (activationMode == EActivationMode.Trial)
            {
                // Trial mode starts at the license file page with an on-premise subscription
                // preset, skipping the type and deployment choices; this first page gets neither
                // Initialize nor Start.
                LicenseType = ELicenseType.Subscription;
                DeploymentType = EDeploymentType.OnPremise;
                Content = _contents[EActivationContentID.LicenseFileSelectPanel];
            }
            else
            {
                // When the suspended flag is set, it is cleared before the page is shown, so a
                // later dialog opened in activation mode follows the normal path. This wizard
                // jumps straight to lock code output for an on-premise subscription.
                if (AppSetting.Instance.IsSuspended)
                {
                    //再利用フラグがたっている場合、、次の操作は再利用になっているので、フラグをクリアして、再利用の認証にする。
                    AppSetting.Instance.ClearSuspendedFlag();
                    LicenseType = ELicenseType.Subscription;
                    DeploymentType = EDeploymentType.OnPremise;
                    Content = _contents[EActivationContentID.LockCodeOutputPanel];
                }
                else
                {
                    // Otherwise the wizard starts at license type selection, preselecting
                    // Perpetual when revocation is enabled and keeping the field's Subscription
                    // default when it is not.
                    if (AppSetting.Instance.IsRevocationEnabled)
                    {
                        LicenseType = ELicenseType.Perpetual;
                    }
                    Content = _contents[EActivationContentID.LicenseTypeSelectPanel];
                }
            }
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// キャンセルコールバック
        /// </summary>
        public void CloseCanceledCallback()
        {
            // A refused confirmation leaves the dialog and the current page untouched.
            if (!ConfirmationClose())
            {
                return;
            }

            // The page is interrupted and CanClose raised before closing is requested. Close is
            // queued on the UI dispatcher rather than called directly, so the close message is
            // raised after this callback has returned.
            Content?.Interrupt();
            CanClose = true;
            DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(Close));
        }

        /// <summary>
        /// コンテンツを設定を行います。
        /// </summary>
        /// <param name="id">コンテントＩＤ</param>
        /// <param name="direction">遷移方向</param>
        /// <param name="doInitialize">初期化フラグ</param>
        public void SetContent(EActivationContentID id, ETransitionDirection direction = ETransitionDirection.ToLeft, bool doInitialize = true)
        {
            // The outgoing page ends before anything else changes, and the incoming page is
            // initialized before Start, so Start sees the state its own Initialize prepared.
            Content?.End();

            TransitionDirection = direction;

            // Throws KeyNotFoundException for an ID the constructor did not register.
            var activationContents = _contents[id];
            if (doInitialize)
            {
                activationContents.Initialize();
            }

            Content = activationContents;
            Content.Start();
            // Recomputed on every switch, so leaving a finish page for any other page makes the
            // dialog non-closable again. For example, SetContent(ActivationFinishPanel) gives true
            // and SetContent(LicenseConfirmPanel) gives false.
            CanClose = (id == EActivationContentID.ActivationFinishPanel || id == EActivationContentID.FloatingServerFinishPanel);
        }

        /// <summary>
        /// ダイアログを閉じる。
        /// </summary>
        public void Close()
        {
            // Only raises the window close message keyed "WindowAction"; it changes neither
            // CanClose nor the current page.
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        /// <summary>
        /// ダイアログを強制的に閉じる。
        /// </summary>
        public void ForceClose()
        {
            // Interrupts the current page and sets CanClose before raising the close message,
            // without the confirmation that CloseCanceledCallback asks for.
            Content?.Interrupt();
            CanClose = true;
            Close();
        }

        #endregion

        #region アクション

        /// <summary>
        /// 「キャンセル」ボタンコマンドを取得します。
        /// </summary>
        public ICommand CancelCommand => Commands.ByAction(Cancel);

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// ダイアログを閉じてよいかを確認します。
        /// </summary>
        /// <returns>閉じてよい場合はtrue</returns>
        private bool ConfirmationClose()
        {
            var result = ShowConfirmationDialog(Resources.ActivationCancelConfirmationMessage, Resources.ActivationDialogTitle, MessageBoxImage.Question);
            // Only an explicit true counts as consent; null and false both refuse.
            return result.HasValue && result.Value;
        }

        /// <summary>
        /// キャンセル実行。
        /// </summary>
        private void Cancel()
        {
            // Raises the same close message as Close and likewise leaves CanClose and the current
            // page unchanged.
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        #endregion
    }
}
