using System.Collections.ObjectModel;
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// アクティベーションパネルの呼び出し元が実装するインターフェイス。
    /// </summary>
    internal interface IActivationPanelOwner
    {
        /// <summary>
        /// アクティベーション方式。
        /// </summary>
        ActivationMode ActivationMode { get; set; }

        /// <summary>
        /// 設置種別。
        /// </summary>
        DeploymentType DeploymentType { get; set; }

        /// <summary>
        /// ライセンスファイルパス。
        /// </summary>
        string LicenseFilePath { get; set; }

        /// <summary>
        /// エンタイトルメントID。
        /// </summary>
        string EntitlementID { get; set; }

        /// <summary>
        /// 製品ライセンス情報。
        /// </summary>
        ObservableCollection<ProductLicenseInfo> ProductLicenseInfoList { get; set; }

        /// <summary>
        /// アクティベーションパネルの遷移を指示します。
        /// </summary>
        /// <param name="id">箇所ID。</param>
        /// <param name="direction">遷移方向。</param>
        /// <param name="doInitialize">画面表示前に初期化を行うか。</param>
        void SetContent(
            ActivationContentID id,
            TransitionDirection direction = TransitionDirection.ToLeft,
            bool doInitialize = true
        );

        /// <summary>
        /// ダイアログを閉じる。
        /// </summary>
        void Close();

        /// <summary>
        /// ダイアログを強制的に閉じる。
        /// </summary>
        void ForceClose();
    }
}
