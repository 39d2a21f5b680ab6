namespace LicenseSettingTool.Models.SentinelEMS
{
    /// <summary>
    /// フィーチャー有効/無効ステータス
    /// </summary>
    internal enum EFeatureState
    {
        /// <summary>無効</summary>
        Excluded = -1,
        /// <summary>未設定</summary>
        NotSet,
        /// <summary>有効</summary>
        Included,
    }
}
