namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// ライセンスの返却先入力パネルの内容ID。
    /// 各パネルの<see cref="System.Windows.Data.Binding.RelativeSource"/>
    /// （<see cref="System.Windows.Data.RelativeSource.Self"/>）の
    /// タグ文字列（<see cref="System.Windows.Controls.Control.Tag"/>）に対応しているため、
    /// 変更後の項目は、それに合わせて修正する必要があります。
    /// </summary>
    public enum RevocationContentID
    {
        /// <summary>
        /// ロックコード入力ページ。
        /// </summary>
        RevocationRequestPanel,

        /// <summary>
        /// ライセンス確認ページ。
        /// </summary>
        RevocationConfirmPanel,

        /// <summary>
        /// ライセンス返却ページ。
        /// </summary>
        RevocationFinishPanel,

        /// <summary>
        /// ライセンス返却失敗ページ。
        /// </summary>
        //※常に最終のページにしてください。
        RevocationFailedPanel,
    }
}
