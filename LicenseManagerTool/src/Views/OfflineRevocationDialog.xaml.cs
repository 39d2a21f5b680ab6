/*
 * Code-behind for the offline revocation dialog window; construction only loads its XAML-defined
 * content.
 */
namespace LicenseManagerTool.Views
{
    /// <summary>
    /// OfflineRevocationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class OfflineRevocationDialog : System.Windows.Window
    {
        public OfflineRevocationDialog()
        {
            InitializeComponent();
        }
    }
}
