using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for RevocationFinishPanel.xaml
    /// </summary>
    public partial class RevocationFinishPanel : UserControl
    {
        public RevocationFinishPanel()
        {
            InitializeComponent();
        }
    }
}
