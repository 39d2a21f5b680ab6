/*
 * Code-behind for the online revocation dialog window; construction only loads its XAML-defined
 * content.
 */
namespace LicenseManagerTool.Views
{
    /// <summary>
    /// OnlineRevocationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class OnlineRevocationDialog : System.Windows.Window
    {
        public OnlineRevocationDialog()
        {
            InitializeComponent();
        }
    }
}
