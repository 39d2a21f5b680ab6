/*
 * Code-behind for the lock code output panel; the constructor only runs InitializeComponent to
 * build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// LockCodeOutputPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class LockCodeOutputPanel : UserControl
    {
        public LockCodeOutputPanel()
        {
            InitializeComponent();
        }
    }
}
