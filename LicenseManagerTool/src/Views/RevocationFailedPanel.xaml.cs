/*
 * Code-behind for the revocation failure panel; the constructor only runs InitializeComponent to
 * build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// RevocationFailedPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RevocationFailedPanel : UserControl
    {
        public RevocationFailedPanel()
        {
            InitializeComponent();
        }
    }
}
