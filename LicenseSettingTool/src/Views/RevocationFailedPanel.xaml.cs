using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for RevocationFailedPanel.xaml
    /// </summary>
    public partial class RevocationFailedPanel : UserControl
    {
        public RevocationFailedPanel()
        {
            InitializeComponent();
        }
    }
}
