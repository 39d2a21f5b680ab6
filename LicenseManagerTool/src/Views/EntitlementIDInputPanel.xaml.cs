/*
 * Code-behind that only loads the entitlement ID input panel's XAML.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// EntitlementIDInputPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class EntitlementIDInputPanel : UserControl
    {
        public EntitlementIDInputPanel()
        {
            InitializeComponent();
        }
    }
}
