/*
 * User control whose code-behind only loads its XAML, so changes to behavior go in the markup.
 */
using System.Windows.Controls;

namespace LicenseSettingTool.Views
{
    /// <summary>
    /// Interaction logic for RevocationConfirmPanel.xaml
    /// </summary>
    public partial class RevocationConfirmPanel : UserControl
    {
        public RevocationConfirmPanel()
        {
            // Named XAML elements are assigned to fields only by this call, so code using them
            // must follow it.
            InitializeComponent();
        }
    }
}
