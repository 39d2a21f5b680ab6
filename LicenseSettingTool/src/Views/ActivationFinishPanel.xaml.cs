using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for ActivationFinishPanel.xaml
    /// </summary>
    public partial class ActivationFinishPanel : UserControl
    {
        public ActivationFinishPanel()
        {
            InitializeComponent();
        }
    }
}
