/*
 * Drives the license-file step of the activation wizard: the user picks a file through an
 * open-file dialog, Next becomes available once a path is held, and Back routes to an earlier step
 * that depends on the deployment type and the license states read from AppSetting.Instance.
 * IsBackEnabled gates the Back command, and Back() then picks LockCodeOutputPanel or
 * DeploymentTypeSelectPanel from the same settings.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using Livet.Commands;
using Livet.Messaging;
using Livet.Messaging.IO;
using NAZCA5.License.Models.Enums;
using System;
using System.Linq;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    class VmLicenseFileSelectPanel : VmActivationContentPanel
    {
        #region Property

        /// <summary>
        ///  「戻る」ボタン 有効無効状態
        /// </summary>
        public bool IsBackEnabled
        {
            // Computed on each read from the current AppSetting values, so it follows changes to
            // the deployment type and license states. Example: OnPremise with one product whose
            // only license is an Activated trial returns false.
            get
            {
                // ライセンス情報が未取得の場合は「戻る」 動作を有効にする
                if (AppSetting.Instance.DeploymentType == DeploymentType.NotSet)
                {
                    return true;
                }
                // クラウドライセンスの場合は「戻る」 動作を有効にしない
                else if(AppSetting.Instance.DeploymentType == DeploymentType.Cloud)
                {
                    return false;
                }
                // オフラインの場合は以下の場合のみ「戻る」 動作を有効にする
                else
                {
                    // OnPremise only: Back is allowed while no license of any product is
                    // Activated, trial or not; one activated license locks the user on this step.
                    if (!AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => l.LicenseState == ELicenseState.Activated))
                    {
                        // 有効なライセンスがない場合
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }              
            }
        }

        #endregion

        //コンストラクタ
        public VmLicenseFileSelectPanel(IActivationPanelOwner owner) :base(owner)
        { }


        #region [戻る]コマンド

        public override ICommand BackCommand
        {
            // The can-execute test reads IsBackEnabled, so Back follows the same deployment type
            // and license-state rules.
            get { return Commands.ByAction(Back, ()=>IsBackEnabled); }
        }

        /// <summary>
        ///  [戻る]コマンドの処理です。
        /// </summary>
        private void Back()
        {
            // オフライン以外の場合は、LockCodeOutputPanel バックアップライセンス用画面に遷移する。
            if(AppSetting.Instance.DeploymentType != DeploymentType.OnPremise)
            {
                // Every non-OnPremise type returns to the lock code step; Back is only enabled
                // here for NotSet, since Cloud disables it.
                SetPrevContent(ActivationContentID.LockCodeOutputPanel);
                return;
            }
            // オフラインかつトライアルライセンスのみの場合は LockCodeOutputPanel バックアップライセンス用画面に遷移する。
            if (!AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => !l.IsTrial))
            {
                // An empty license list also reaches here, since Any over no items is false. A
                // list whose every license is a trial reaches here too.
                SetPrevContent(ActivationContentID.LockCodeOutputPanel);
                return;
            }
            // オフラインで、有効な正規ライセンスがない場合は DeploymentTypeSelectPanel 画面に戻る
            if(!AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Where(l=>!l.IsTrial).Any(l => l.LicenseState == ELicenseState.Activated))
            {
                // While Back is enabled under OnPremise no license is Activated. So reaching this
                // point with any non-trial license selects DeploymentTypeSelectPanel; if the test
                // fails, no step is chosen and the panel stays.
                SetPrevContent(ActivationContentID.DeploymentTypeSelectPanel);
            }
        }
        #endregion


        #region [次へ]コマンド

        public override ICommand NextCommand
        {
            // Next stays disabled until LicenseFilePath is non-empty, which SelectLicense sets.
            get { return Commands.ByAction(Next, () => !string.IsNullOrEmpty(LicenseFilePath)); }
        }

        /// <summary>
        ///  [次へ]コマンドの処理です。
        /// </summary>
        private void Next()
        {
            SetNextContent(ActivationContentID.LicenseConfirmPanel);
        }

        #endregion


        #region [選択]コマンド

        public ICommand SelectLicenseCommand
        {
            get { return Commands.ByAction(SelectLicense); }
        }

        /// <summary>
        /// [選択]コマンド イベント処理
        /// </summary>
        private void SelectLicense()
        {
            string filter = "All Files (*.*)|*.*";
            string directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The "OpenFile" key must match a file-open action bound in the view. GetResponse
            // returns the message with Response filled in by that action, and the dialog starts in
            // the user's Personal (Documents) folder.
            var message = this.Messenger.GetResponse(
                new OpeningFileSelectionMessage("OpenFile")
                {
                    Filter = filter,
                    InitialDirectory = directory
                });

            // A cancelled dialog yields no entries; returning here leaves any earlier
            // LicenseFilePath, and so the Next state, unchanged. Only the first selected path is
            // kept.
            if (message.Response == null || message.Response.Count() <= 0)
            {
                return;
            }

            this.LicenseFilePath = message.Response[0];
        }

        #endregion
    }
}
