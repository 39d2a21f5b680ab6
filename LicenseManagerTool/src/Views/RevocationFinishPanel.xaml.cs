/*
 * Code-behind for the revocation finish panel; the constructor only runs InitializeComponent to
 * build its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// RevocationFinishPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RevocationFinishPanel : UserControl
    {
        public RevocationFinishPanel()
        {
            InitializeComponent();
        }
    }
}
