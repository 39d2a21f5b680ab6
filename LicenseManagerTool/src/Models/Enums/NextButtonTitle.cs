using System.Diagnostics.CodeAnalysis;

namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// 次ページ遷移ボタンあるいは、
    /// 終了ボタンの種類（表示テキストリソースインデックス）。
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1715:Identifiers should have correct prefix", Justification = "Not Target Feature.")]
    internal enum NextButtonTitle
    {
        /// <summary>
        /// 次へ。
        /// </summary>
        Next,

        /// <summary>
        /// アクティベート。
        /// </summary>
        Activate,

        /// <summary>
        /// 設定。
        /// </summary>
        Set,

        /// <summary>
        /// 返却。
        /// </summary>
        Revoke,

        /// <summary>
        /// 閉じる。
        /// </summary>
        Close,
    }
}
