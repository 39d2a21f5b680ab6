/*
 * WPF user control with no logic of its own; its XAML markup declares all content.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for RevocationTicketOutputPanel.xaml
    /// </summary>
    public partial class RevocationTicketOutputPanel : UserControl
    {
        public RevocationTicketOutputPanel()
        {
            // Loads the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
