/*
 * Drives the wizard panel where the user types an entitlement ID. Next is enabled only while the
 * inherited EntitlementID is non-empty, and it moves on to the license confirmation panel. Back
 * returns to the deployment type selection panel, and whether it is allowed depends on the
 * deployment type in AppSetting and on the license entries it already holds.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System.Linq;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// Entitlement ID入力パネルのビューモデルクラス
    /// </summary>
    internal class VmEntitlementIDInputPanel : VmActivationContentPanel
    {
        /// <summary>
        /// 戻るボタンが有効かどうかを取得する
        /// </summary>
        public bool IsBackEnabled
        {
            // The order of checks matters: NotSet always allows Back and Cloud always blocks it,
            // before any license data is read. Any other deployment type falls through to the
            // license scan below.
            get
            {
                // Enterpriseライセンスの有無を確認し、Enterpriseライセンスが存在する場合は戻るボタンを無効にする
                if (AppSetting.Instance.DeploymentType == DeploymentType.NotSet)
                {
                    // AppSettingにより、Deploy form がNotSetの時は戻るボタンを有効にする
                    return true;
                }
                else if (AppSetting.Instance.DeploymentType == DeploymentType.Cloud)
                {
                    // AppSettingにより、Deploy form がCloudの時は戻るボタンを無効にする
                    return false;
                }

                // ライセンスファイルがあり Enterpriseライセンスが存在する場合は戻るボタンを無効にする
                if (AppSetting.Instance.ProductLicenseInfoList
                    .SelectMany(p => p.LicenseStateInfoList)
                    .Any(l => l.LicenseState == ELicenseState.EnterpriseLicense))
                {
                    // One enterprise license in any product's state list is enough to block Back.
                    return false;
                }

                // Back is also allowed when the list holds no license states at all.
                return true;
            }
        }

        /// <summary>
        /// VmEntitlementIDInputPanelクラスの新しいインスタンスを初期化する
        /// </summary>
        /// <param name="owner">オーナーのActivationPanelOwnerオブジェクト</param>
        public VmEntitlementIDInputPanel(IActivationPanelOwner owner)
        : base(owner)
        {
        }

        /// <summary>
        /// 戻るボタンのコマンドを取得する
        /// </summary>
        public override ICommand BackCommand
        {
            // The predicate re-reads IsBackEnabled each time the command's executability is
            // evaluated, so it follows current AppSetting values.
            get { return Commands.ByAction(Back, () => IsBackEnabled); }
        }

        /// <summary>
        /// 戻る処理
        /// </summary>
        private void Back()
        {
            // DeploymentTypeSelectPanelに切り替える
            SetPrevContent(ActivationContentID.DeploymentTypeSelectPanel);
        }

        /// <summary>
        /// 次へボタンのコマンドを取得する
        /// </summary>
        public override ICommand NextCommand
        {
            // A null or empty ID keeps Next disabled.
            get { return Commands.ByAction(Next, () => !string.IsNullOrEmpty(EntitlementID)); }
        }

        /// <summary>
        /// 次へ処理
        /// </summary>
        private void Next()
        {
            // LicenseConfirmPanelに切り替える
            SetNextContent(ActivationContentID.LicenseConfirmPanel);
        }
    }
}
