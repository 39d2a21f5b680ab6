/*
 * Code-behind for the revocation request panel; the constructor only runs InitializeComponent to
 * build its XAML markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// RevocationRequestPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RevocationRequestPanel : UserControl
    {
        public RevocationRequestPanel()
        {
            InitializeComponent();
        }
    }
}
