using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Input;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// 実行環境設定結果画面
    /// </summary>
    internal class VmFloatingServerFinishPanel : VmActivationContentPanel
    {
        /// <summary>
        /// キャンセルボタンが有効かどうかを示す値を取得します。 True（既定値）=キャンセル有効、False=キャンセル無効
        /// </summary>
        public override bool IsCancelEnabled => false;

        /// <summary>
        /// 「次へ」ボタンのタイトルを取得します。
        /// </summary>
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Close;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        public VmFloatingServerFinishPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        #region コマンド

        /// <summary>
        /// 「戻る」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);

        /// <summary>
        /// 戻る処理。
        /// </summary>
        private void Back()
        {
        }

        /// <summary>
        /// 「次へ」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(Next);

        /// <summary>
        /// 「次へ」処理。
        /// </summary>
        private void Next()
        {
            // Final panel: Next closes directly, since CanClose is already true on this panel.
            Close();
        }

        #endregion
    }
}
