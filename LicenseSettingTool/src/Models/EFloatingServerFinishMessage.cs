namespace LicenseSettingTool.Models
{
    /// <summary>
    /// フローティングサーバー登録完了メッセージ
    /// </summary>
    public enum EFloatingServerFinishMessage
    {
        /// <summary>フローティングサーバーに問い合わせ中</summary>
        InquiringLicenseManager,
        /// <summary>成功終了メッセージ表示</summary>
        ShowFinishMessage,
    }
}
