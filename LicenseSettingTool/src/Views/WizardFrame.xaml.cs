using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for WizardFrame.xaml (the frame shared by the activation and revocation dialogs)
    /// </summary>
    public partial class WizardFrame : UserControl
    {
        public WizardFrame()
        {
            InitializeComponent();
        }
    }
}
