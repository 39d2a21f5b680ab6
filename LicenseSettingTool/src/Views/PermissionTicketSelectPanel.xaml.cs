/*
 * WPF user control whose whole content is declared in XAML; the code-behind adds no behaviour.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for PermissionTicketSelectPanel.xaml
    /// </summary>
    public partial class PermissionTicketSelectPanel : UserControl
    {
        public PermissionTicketSelectPanel()
        {
            // Builds the visual tree from XAML; no named element is set before this.
            InitializeComponent();
        }
    }
}
