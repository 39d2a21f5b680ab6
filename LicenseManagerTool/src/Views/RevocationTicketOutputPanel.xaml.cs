/*
 * Code-behind for the revocation ticket output panel; the constructor only runs
 * InitializeComponent to build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// RevocationTicketOutputPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RevocationTicketOutputPanel : UserControl
    {
        public RevocationTicketOutputPanel()
        {
            InitializeComponent();
        }
    }
}
