/*
 * Contract for the host that activation panels work with. It holds the wizard's shared state:
 * mode, license type, deployment type, license file path, entitlement ID and the product license
 * list. It also provides panel navigation through SetContent, and two ways to close the dialog.
 */
using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System.Collections.ObjectModel;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// 有効化パネルオーナー
    /// </summary>
    internal interface IActivationPanelOwner
    {
        /// <summary>動作モード</summary>
        EActivationMode ActivationMode { get; set; }

        /// <summary>ライセンス種別（トライアル／サブスクリプション／パーマネント）</summary>
        ELicenseType LicenseType { get; set; }

        /// <summary>インストール形態（OnPremise／Cloud）</summary>
        EDeploymentType DeploymentType { get; set; }

        /// <summary>ライセンスファイルのパス</summary>
        string LicenseFilePath { get; set; }

        /// <summary>エンタイトルメントＩＤ</summary>
        string EntitlementID { get; set; }
        /// <summary>
        /// Because this is observable, bound views see adds and removes; assigning a whole new
        /// collection through the setter raises no collection-change event on its own.
        /// </summary>
        ObservableCollection<ProductLicenseInfo> ProductLicenseInfoList { get; set; }

        /// <summary>	
		/// パネルの切り替え	
		/// フローティングサーバーの場合には、必要に応じてフローティングサーバーにアクセスを行う	
		/// </summary>
		/// <param name="id"></param>
		/// <param name="direction"></param>
		void SetContent(EActivationContentID id, ETransitionDirection direction = ETransitionDirection.ToLeft, bool doInitialize = true);

        /// <summary>	
        /// 有効化ダイアログを非表示にする	
        /// </summary>
        void Close();

        /// <summary>	
		/// 有効化ダイアログを強制的に閉じる	
		/// </summary>
		void ForceClose();
    }
}
