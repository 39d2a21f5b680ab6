/*
 * WPF user control code-behind; every visual element and binding is declared in the XAML half.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for LicenseTypeSelectPanel.xaml
    /// </summary>
    public partial class LicenseTypeSelectPanel : UserControl
    {
        public LicenseTypeSelectPanel()
        {
            // Loads and connects the compiled XAML; anything added to the constructor must follow
            // it.
            InitializeComponent();
        }
    }
}
