/*
 * Code-behind for the revocation confirmation panel; the constructor only runs InitializeComponent
 * to build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// RevocationConfirmPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RevocationConfirmPanel : UserControl
    {
        public RevocationConfirmPanel()
        {
            InitializeComponent();
        }
    }
}
