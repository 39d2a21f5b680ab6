/*
 * Code-behind for a WPF user control with no logic; its XAML defines all content.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for RevocationRequestPanel.xaml
    /// </summary>
    public partial class RevocationRequestPanel : UserControl
    {
        public RevocationRequestPanel()
        {
            // Builds the XAML-defined content; code placed before this call sees no child
            // elements.
            InitializeComponent();
        }
    }
}
