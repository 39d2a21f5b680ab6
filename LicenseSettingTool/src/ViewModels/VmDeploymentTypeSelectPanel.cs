/*
 * Routes the deployment-type page of the activation wizard. Back returns to license type
 * selection, keeping that page's state. Next picks the following page from the chosen deployment
 * type and the persisted application settings.
 */
using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using System.Linq;
using System.Windows.Input;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// デプロイ方式選択パネル
    /// </summary>
    internal class VmDeploymentTypeSelectPanel : VmActivationContentPanel
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">オーナー</param>
        public VmDeploymentTypeSelectPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        #endregion

        #region コマンド

        /// <summary>
        /// 「戻る」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back);

        /// <summary>
        /// 「戻る」処理。
        /// </summary>
        private void Back()
        {
            SetPrevContent(EActivationContentID.LicenseTypeSelectPanel);
        }

        /// <summary>
        /// 「次へ」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(Next);

        /// <summary>
        /// 「次へ」処理。
        /// </summary>
        private void Next()
        {
            switch (DeploymentType)
            {
                case EDeploymentType.OnPremise:
                    // On-premise leads to license file selection only when no deployment type has
                    // been saved yet and the saved product list holds at least one non-trial
                    // license; otherwise it leads to lock code output. Deployment types other than
                    // OnPremise and Cloud leave the page unchanged.
                    if (AppSetting.Instance.DeploymentType == EDeploymentType.NotSet &&
                        AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => l.IsTrial == false))
                    {
                        SetNextContent(EActivationContentID.LicenseFileSelectPanel);
                    }
                    else
                    {
                        SetNextContent(EActivationContentID.LockCodeOutputPanel);
                    }
                    break;
                case EDeploymentType.Cloud:
                    SetNextContent(EActivationContentID.EntitlementIDInputPanel);
                    break;
            }
        }

        #endregion
    }
}
