using System.Diagnostics.CodeAnalysis;

namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// パネル遷移方向。
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:Mark enums with FlagsAttribute", Justification = "Not Target Feature.")]
    public enum TransitionDirection
    {
        /// <summary>
        /// とりあえずデフォルト（遷移無し）。
        /// </summary>
        Switch = 0,

        /// <summary>
        /// 左にスライド。
        /// </summary>
        ToLeft = 1,

        /// <summary>
        /// 右にスライド。
        /// </summary>
        ToRight = 2,

        /// <summary>
        /// 上にスライド。
        /// </summary>
        ToTop,

        /// <summary>
        /// 下にスライド。
        /// </summary>
        ToBottom,
    }
}
