namespace LicenseSettingTool.Models
{
    /// <summary>
    /// フローティングサーバーLicense確認時のメッセージ
    /// </summary>
    public enum ELicenseConfirmMessage
    {
        /// <summary>ライセンスファイル読み込み中</summary>
        LoadingLicenseFile,
        /// <summary>ライセンスファイル内容の表示</summary>
        ShowLicenseFileContents,
        /// <summary>エンタイトルメント照会中</summary>
        InquiringEntitlement,
        /// <summary>エンタイトルメント内容の表示</summary>
        ShowEntitlementContents,
    }
}
