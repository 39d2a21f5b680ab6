using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for LicenseConfirmPanel.xaml
    /// </summary>
    public partial class LicenseConfirmPanel : UserControl
    {
        public LicenseConfirmPanel()
        {
            InitializeComponent();
        }
    }
}
