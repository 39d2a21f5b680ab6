namespace LicenseSettingTool.Models
{
    /// <summary>
    /// 動作モード
    /// </summary>
    internal enum EActivationMode
    {
        /// <summary> 有効化</summary>
        Activation,
        /// <summary> 更新</summary>
        Update,
        /// <summary> トライアル</summary>
        Trial,
    }
}
