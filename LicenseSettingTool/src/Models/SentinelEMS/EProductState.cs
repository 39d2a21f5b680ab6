namespace LicenseSettingTool.Models.SentinelEMS
{
    /// <summary>
    /// プロダクトライセンス状態
    /// </summary>
    internal enum EProductState
    {
        /// <summary> 閉鎖</summary>
        Closed = -2,
        /// <summary> 無効</summary>
        Disable = -1,
        /// <summary> 未設定</summary>
        NotSet,
        /// <summary> 有効</summary>
        Enable
    }
}
