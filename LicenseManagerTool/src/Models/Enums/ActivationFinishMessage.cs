namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// <see cref="ActivationContentID.ActivationFinishPanel"/> の
    /// ローカライズバインディングの区別用メッセージ。
    /// </summary>
    public enum ActivationFinishMessage
    {
        /// <summary>
        /// アクティベーションの成否メッセージ。
        /// </summary>
        ActivationResultMessage,

        /// <summary>
        /// 結果不明。
        /// </summary>
        UnknownResultMessage,
    }
}
