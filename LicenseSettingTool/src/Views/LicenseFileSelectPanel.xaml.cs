/*
 * Partial WPF user control class with no code of its own beyond loading the XAML markup.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for LicenseFileSelectPanel.xaml
    /// </summary>
    public partial class LicenseFileSelectPanel : UserControl
    {
        public LicenseFileSelectPanel()
        {
            // Without this call the control would render empty, since its content lives only in
            // XAML.
            InitializeComponent();
        }
    }
}
