/*
 * Code-behind for a WPF user control whose layout and bindings all come from its XAML.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for EntitlementIDInputPanel.xaml
    /// </summary>
    public partial class EntitlementIDInputPanel : UserControl
    {
        public EntitlementIDInputPanel()
        {
            // Generated from the XAML, this builds the element tree before any named element is
            // usable.
            InitializeComponent();
        }
    }
}
