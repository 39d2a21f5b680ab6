using System.Windows;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for TrialActivationDialog.xaml
    /// </summary>
    public partial class TrialActivationDialog : Window
    {
        public TrialActivationDialog()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
