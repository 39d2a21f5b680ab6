/*
 * Code-behind for the license file selection panel; its constructor only runs InitializeComponent
 * to build the XAML-defined content.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// LicenseFileSelectPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class LicenseFileSelectPanel : UserControl
    {
        public LicenseFileSelectPanel()
        {
            InitializeComponent();
        }
    }
}
