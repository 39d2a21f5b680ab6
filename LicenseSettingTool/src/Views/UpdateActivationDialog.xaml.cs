using System.Windows;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for UpdateActivationDialog.xaml
    /// </summary>
    public partial class UpdateActivationDialog : Window
    {
        public UpdateActivationDialog()
        {
            // Builds the window from its XAML; keep this first in the constructor.
            InitializeComponent();
        }
    }
}
