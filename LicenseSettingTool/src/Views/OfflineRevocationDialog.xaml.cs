using System.Windows;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for OfflineRevocationDialog.xaml
    /// </summary>
    public partial class OfflineRevocationDialog : Window
    {
        public OfflineRevocationDialog()
        {
            InitializeComponent();
        }
    }
}
