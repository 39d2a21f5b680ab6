using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// ライセンス返却パネルの呼び出し元が実装するインターフェイス。
    /// </summary>
    internal interface IRevocationPanelOwner
    {
        /// <summary>
        /// 返却済みライセンスの戻りコードを保管します。
        /// </summary>
        int ErrorCode { get; set; }

        /// <summary>
        /// 返却済みライセンスの説明を保管します。
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// ライセンス返却パネルの遷移を指示します。
        /// </summary>
        /// <param name="id">箇所ID。</param>
        /// <param name="direction">遷移方向。</param>
        /// <param name="doInitialize">画面表示前に初期化を行うか。</param>
        void SetContent(
            RevocationContentID id,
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
