/*
 * Kinds of animation used when switching panels, including four directions.
 */
namespace LicenseSettingTool.Models
{
    /// <summary>
    /// 表示切り替えアニメーションタイプ
    /// </summary>
    public enum ETransitionDirection
    {
        Switch,
        ToLeft,
        ToRight,
        ToTop,
        ToBottom
    }
}
