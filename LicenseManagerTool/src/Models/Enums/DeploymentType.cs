namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// 設置種別。
    /// </summary>
    internal enum DeploymentType
    {
        /// <summary>
        /// 未選択。
        /// </summary>
        NotSet = -1,

        /// <summary>
        /// オンプレミス。
        /// </summary>
        OnPremise,

        /// <summary>
        /// クラウド。
        /// </summary>
        Cloud,
    }
}
