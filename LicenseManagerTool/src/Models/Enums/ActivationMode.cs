namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// ライセンスのアクティベーション方式を表します。
    /// </summary>
    internal enum ActivationMode
    {
        /// <summary>
        /// アクティベーション。
        /// </summary>
        Activation,

        /// <summary>
        /// ライセンス情報の更新。
        /// </summary>
        Update,
    }
}
