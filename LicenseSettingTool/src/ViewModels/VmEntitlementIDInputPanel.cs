/*
 * Handles the entitlement ID page of the activation wizard. Next is enabled only while the shared
 * entitlement ID is non-empty and leads to license confirmation. Back chooses its target page from
 * the persisted application settings.
 */
using LicenseSettingTool.Models;
using NAZCA5.License.Models.Enums;
using System.Linq;
using System.Windows.Input;

namespace LicenseSettingTool.ViewModels
{
    internal class VmEntitlementIDInputPanel : VmActivationContentPanel
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        public VmEntitlementIDInputPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        #endregion

        #region command

        /// <summary>
        /// 「戻る」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back);

        /// <summary>
        /// 「戻る」処理。
        /// </summary>
        private void Back()
        {
            //AppSettingがNotSet または休止中の月極が1つもない場合は、前はデプロイ方式の選択
            if (AppSetting.Instance.DeploymentType == EDeploymentType.NotSet ||
                !AppSetting.Instance.ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Any(l => l.IsTrial == false && l.LicenseState == ELicenseState.Suspended))
            {
                // Both checks read the persisted settings, not the selections made earlier in this
                // dialog, so the Back target does not depend on the path taken to reach this page.
                SetPrevContent(EActivationContentID.DeploymentTypeSelectPanel);
            }
            else
            {
                SetPrevContent(EActivationContentID.LicenseTypeSelectPanel);
            }
        }

        /// <summary>
        /// 「次へ」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(Next, () => !string.IsNullOrEmpty(EntitlementID));

        /// <summary>
        /// 「次へ」処理。
        /// </summary>
        private void Next()
        {
            SetNextContent(EActivationContentID.LicenseConfirmPanel);
        }

        #endregion
    }
}
