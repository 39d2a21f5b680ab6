namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// <see cref="ActivationContentID.LicenseConfirmPanel"/> の
    /// ローカライズバインディングの区別用メッセージ。
    /// </summary>
    public enum LicenseConfirmMessage
    {
        /// <summary>
        /// ライセンスファイル取得中。
        /// </summary>
        LoadingLicenseFile,

        /// <summary>
        /// ライセンスファイル解析結果の表示。
        /// </summary>
        ShowLicenseFileContents,

        /// <summary>
        /// エンタイトルメント情報問い合わせ中。
        /// </summary>
        InquiringEntitlement,

        /// <summary>
        /// エンタイトルメント情報解析結果の表示。
        /// </summary>
        ShowEntitlementContents,
    }
}
