using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// 失効パネルオーナー
    /// </summary>
    internal interface IRevocationPanelOwner
    {
        /// <summary>エラーコード</summary>
        int ErrorCode { get; set; }

        /// <summary>エラー詳細</summary>
        string Description { get; set; }

		/// <summary>	
		/// パネルの切り替え	
		/// フローティングサーバーの場合には、必要に応じてフローティングサーバーにアクセスを行う	
		/// </summary>
		/// <param name="id"></param>
		/// <param name="direction"></param>
		void SetContent(ERevocationContentID id, ETransitionDirection direction = ETransitionDirection.ToLeft, bool doInitialize = true);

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
