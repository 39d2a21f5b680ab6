/*
 * WPF user control with no logic of its own; its XAML markup declares everything it shows.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for DeploymentTypeSelectPanel.xaml
    /// </summary>
    public partial class DeploymentTypeSelectPanel : UserControl
    {
        public DeploymentTypeSelectPanel()
        {
            // Loads the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
