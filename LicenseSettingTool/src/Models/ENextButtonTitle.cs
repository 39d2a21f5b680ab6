/*
 * Lists the five captions the next button can show.
 */
namespace LicenseSettingTool.Models
{
    /// <summary>
    /// 次へボタンに表示する名称
    /// </summary>
    internal enum ENextButtonTitle
    {
        Next,
        Activate,
        Set,
        Revoke,
        Close,
    }
}
