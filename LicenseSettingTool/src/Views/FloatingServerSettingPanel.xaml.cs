/*
 * WPF user control with no logic of its own; its XAML markup declares all content.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for FloatingServerSettingPanel.xaml
    /// </summary>
    public partial class FloatingServerSettingPanel : UserControl
    {
        public FloatingServerSettingPanel()
        {
            // Loads the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
