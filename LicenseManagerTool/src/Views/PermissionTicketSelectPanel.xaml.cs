/*
 * Code-behind for the permission ticket selection panel; the constructor only runs
 * InitializeComponent to build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// PermissionTicketSelectPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class PermissionTicketSelectPanel : UserControl
    {
        public PermissionTicketSelectPanel()
        {
            InitializeComponent();
        }
    }
}
