using System.Windows;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for OnlineRevocationDialog.xaml
    /// </summary>
    public partial class OnlineRevocationDialog : Window
    {
        public OnlineRevocationDialog()
        {
            InitializeComponent();
        }
    }
}
