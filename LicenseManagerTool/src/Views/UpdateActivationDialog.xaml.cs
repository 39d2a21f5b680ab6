/*
 * Code-behind for the activation update dialog window; construction only loads its XAML-defined
 * content.
 */
namespace LicenseManagerTool.Views
{
    /// <summary>
    /// UpdateActivationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class UpdateActivationDialog : System.Windows.Window
    {
        public UpdateActivationDialog()
        {
            InitializeComponent();
        }
    }
}
