/*
 * Serves as the shared base for the pages of the activation wizard. Each page reads and writes the
 * wizard's state through the owner passed to the constructor, so every page sees the same values.
 * That state covers mode, license type, deployment type, license file path, entitlement ID and the
 * product license list. Setters forward to the owner only when the value differs, then raise
 * change notifications on the page itself, including ActivationEID whenever one of its inputs
 * changes. Pages move the wizard with the protected navigation and close helpers, while the owner
 * drives Initialize, Start, End and Interrupt.
 */
using System.Linq;
using System.Windows.Input;
using LicenseSettingTool.Models;
using NAZCA5.License.Models.Enums;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// ライセンス有効化・認証ダイアログのコンテンツパネル
    /// </summary>
    internal abstract class VmActivationContentPanel : ViewModel
    {
        #region プロパティ

        /// <summary>
        /// 「戻る」ボタンコマンドを取得します。
        /// </summary>
        public abstract ICommand BackCommand { get; }

        /// <summary>
        /// 「次へ」ボタンコマンドを取得します。
        /// </summary>
        public abstract ICommand NextCommand { get; }

        /// <summary>
        /// キャンセルボタンが有効かどうかを示す値を取得します。 True（既定値）=キャンセル有効、False=キャンセル無効
        /// </summary>
        public virtual bool IsCancelEnabled => true;

        /// <summary>
        /// 「次へ」ボタンのタイトルを取得します。
        /// </summary>
        public virtual ENextButtonTitle NextButtonTitle => ENextButtonTitle.Next;

        /// <summary>
        /// 認証方式を取得します。
        /// </summary>
        public EActivationMode ActivationMode => _owner.ActivationMode;

        /// <summary>
        /// 体験版認証かどうかを取得します。
        /// </summary>
        public bool IsTrialActivation => _owner.ActivationMode == EActivationMode.Trial;

        /// <summary>
        /// ライセンス種別を取得または設定します。
        /// </summary>
        public ELicenseType LicenseType
        {
            get => _owner.LicenseType;
            set
            {
                // Skips both the write and the notification when the value is unchanged; the owner
                // raises its own notification separately, and views bound to this page rely on the
                // one raised here.
                if (_owner.LicenseType == value)
                {
                    return;
                }

                _owner.LicenseType = value;
                RaisePropertyChanged(() => LicenseType);
            }
        }

        /// <summary>
        /// デプロイ方式を取得
        /// </summary>
        public EDeploymentType DeploymentType
        {
            get => _owner.DeploymentType;
            set
            {
                if (_owner.DeploymentType == value)
                {
                    return;
                }

                _owner.DeploymentType = value;
                // ActivationEID is computed from DeploymentType, so it is announced together with
                // it; without this a bound label would keep showing the EID derived for the
                // previous deployment type.
                RaisePropertyChanged(() => DeploymentType, () => ActivationEID);
            }
        }

        /// <summary>
        /// ライセンスファイル名を取得または設定します。
        /// </summary>
        public string LicenseFilePath
        {
            get => _owner.LicenseFilePath;
            set
            {
                if (_owner.LicenseFilePath == value)
                {
                    return;
                }

                _owner.LicenseFilePath = value;
                RaisePropertyChanged(() => LicenseFilePath);
            }
        }

        /// <summary>
        /// エンタイトルメントIDを取得または設定します。
        /// </summary>
        public string EntitlementID
        {
            get => _owner.EntitlementID;
            set
            {
                if (_owner.EntitlementID == value)
                {
                    return;
                }

                _owner.EntitlementID = value;
                // In Cloud deployments ActivationEID returns this value directly, hence the second
                // notification.
                RaisePropertyChanged(() => EntitlementID, () => ActivationEID);
            }
        }

        /// <summary>
        /// 認証濾で使用するEIDを取得します。
        /// </summary>
        public string ActivationEID
        {
            get
            {
                // Cloud returns the entered entitlement ID as is. OnPremise returns the first
                // non-empty EntitlementID among the non-trial license states of all products, in
                // list order. For example, product A with states [trial, non-trial "E1"] and
                // product B with [non-trial "E2"] give "E1", and a list holding only trial states
                // gives "-". Any other deployment type also gives "-".
                if (DeploymentType == EDeploymentType.Cloud)
                {
                    return _owner.EntitlementID;
                }
                else if (DeploymentType == EDeploymentType.OnPremise)
                {
                    //月極ライセンスのEntitlementIDを返す。
                    return ProductLicenseInfoList
                        .SelectMany(p => p.LicenseStateInfoList)
                        .Where(l => l.IsTrial == false)
                        .Select(p => p.EntitlementID)
                        .Where(s => !string.IsNullOrEmpty(s))
                        .FirstOrDefault() ?? "-";
                }
                return "-";
            }
        }

        /// <summary>
        /// ライセンス情報リストを取得または設定を行います。
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NAZCA5.License.Models.ProductLicenseInfo> ProductLicenseInfoList
        {
            get => _owner.ProductLicenseInfoList;
            set
            {
                // Compared by reference; replacing the list changes the OnPremise result of
                // ActivationEID, so that is announced too.
                if (_owner.ProductLicenseInfoList == value)
                {
                    return;
                }

                _owner.ProductLicenseInfoList = value;
                RaisePropertyChanged(() => ProductLicenseInfoList, () => ActivationEID);
            }
        }

        /// <summary>
        /// 処理待機ボタンの表示フラグ
        /// </summary>
        public bool IsWaiting
        {
            // Kept on this page rather than on the owner, so each page has its own waiting flag.
            get => _isWaiting;
            set
            {
                if (_isWaiting == value)
                {
                    return;
                }

                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }

        #endregion

        #region メンバー変数

        /// <summary>
        /// オーナーIFインスタンス
        /// </summary>
        private readonly IActivationPanelOwner _owner;

        /// <summary>
        /// 処理待機ボタンの表示フラグ
        /// </summary>
        private bool _isWaiting;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        public VmActivationContentPanel(IActivationPanelOwner owner)
        {
            // Every shared property and navigation call goes through the owner, so a null owner
            // makes the first such access throw.
            _owner = owner;
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// コンテンツパネルの初期化処理。状態の初期化はココで行って下さい。
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// コンテンツ表示開始。
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// コンテンツ表示終了。
        /// </summary>
        public virtual void End()
        {
        }

        /// <summary>
        /// 中断処理。ただちに処理中断して下さい。
        /// </summary>
        public virtual void Interrupt()
        {
        }

        #endregion

        #region アクション

        /// <summary>
        /// 次のコンテンツに遷移。
        /// </summary>
        /// <param name="id">コンテンツID</param>
        protected void SetNextContent(EActivationContentID id)
        {
            // Moves forward with the owner's defaults: left transition, and the target page is
            // initialized again before it is started.
            _owner.SetContent(id);
        }

        /// <summary>
        /// 前のコンテンツに遷移。
        /// </summary>
        protected void SetPrevContent(EActivationContentID id)
        {
            // Moves back with the right transition and without Initialize, so the earlier page
            // reappears with whatever state it still holds.
            _owner.SetContent(id, ETransitionDirection.ToRight, false);
        }

        /// <summary>
        /// ダイアログを閉じる。
        /// </summary>
        protected void Close()
        {
            _owner.Close();
        }

        /// <summary>
        /// ダイアログを強制的に閉じる。
        /// </summary>
        protected void ForceClose()
        {
            // Unlike Close, the owner first interrupts the current page and allows closing before
            // raising the close request.
            _owner.ForceClose();
        }

        #endregion
    }
}
