namespace LicenseSettingTool.Models
{
	/// <summary>
	/// インストール形態
	/// </summary>
	internal enum EDeploymentType
    {
        /// <summary>
        /// Because NotSet is -1, an unassigned field defaults to OnPremise (0), not NotSet.
        /// </summary>
        NotSet = -1,
        /// <summary>オンプレミス</summary>
        OnPremise = 0,
        /// <summary>クラウド</summary>
        Cloud,
    }
}
