namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// アクティベーションパネルの内容ID。
    /// 各パネルの<see cref="System.Windows.Data.Binding.RelativeSource"/>
    /// （<see cref="System.Windows.Data.RelativeSource.Self"/>）の
    /// タグ文字列（<see cref="System.Windows.Controls.Control.Tag"/>）に対応しているため、
    /// 変更後の項目は、それに合わせて修正する必要があります。
    /// </summary>
    public enum ActivationContentID
    {
        /// <summary>
        /// 設置種別選択パネル。
        /// </summary>
        DeploymentTypeSelectPanel,

        /// <summary>
        /// ロックコード出力ページ。
        /// </summary>
        LockCodeOutputPanel,

        /// <summary>
        /// ライセンスファイル選択ページ。
        /// </summary>
        LicenseFileSelectPanel,

        /// <summary>
        /// エンタイトルメント情報入力ページ。
        /// </summary>
        EntitlementIDInputPanel,

        /// <summary>
        /// アクティベート確認ページ。
        /// </summary>
        LicenseConfirmPanel,

        /// <summary>
        /// ライセンスアクティベーション終了通知ページ。
        /// ※常に最終のページにしてください。
        /// </summary>
        ActivationFinishPanel,
    }
}
