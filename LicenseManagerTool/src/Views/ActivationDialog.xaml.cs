namespace LicenseManagerTool.Views {

    /// <summary>
    /// ActivationDialog.xaml の相互作用ロジック
    /// </summary>
    /// <remarks>
    /// コードビハインドは極力記述しない前提です。
    /// </remarks>
    public partial class ActivationDialog {

        public ActivationDialog() {
            // Loads ActivationDialog.xaml; without this call the window shows no content.
            InitializeComponent();
        }
    }
}
