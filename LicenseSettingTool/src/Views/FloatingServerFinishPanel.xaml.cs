/*
 * WPF user control whose whole content is declared in XAML; the code-behind adds no behaviour.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for FloatingServerFinishPanel.xaml
    /// </summary>
    public partial class FloatingServerFinishPanel : UserControl
    {
        public FloatingServerFinishPanel()
        {
            // Builds the visual tree from XAML; no named element is set before this.
            InitializeComponent();
        }
    }
}
