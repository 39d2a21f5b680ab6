using System.Windows;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for ActivationDialog.xaml
    /// </summary>
    public partial class ActivationDialog : Window
    {
        public ActivationDialog()
        {
            InitializeComponent();
        }
    }
}
