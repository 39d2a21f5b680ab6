using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for LockCodeOutputPanel.xaml
    /// </summary>
    public partial class LockCodeOutputPanel : UserControl
    {
        public LockCodeOutputPanel()
        {
            InitializeComponent();
        }
    }
}
