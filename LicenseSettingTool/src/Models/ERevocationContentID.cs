namespace LicenseSettingTool.Models
{
    /// <summary>
    /// ライセンス失効パネル表示コンテンツの識別子
    /// </summary>
    public enum ERevocationContentID
    {
        /// <summary> ライセンス失効依頼パネル </summary>
        RevocationRequestPanel,
        /// <summary> ライセンス失効確認パネル </summary>
        RevocationConfirmPanel,
        /// <summary> ライセンス失効完了パネル </summary>
        RevocationFinishPanel,
        /// <summary> ライセンス失効未完了パネル </summary>
        RevocationFailedPanel,
    }
}
