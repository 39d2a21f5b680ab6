/*
 * Code-behind for a user control whose layout and content come entirely from its XAML markup.
 */
namespace LicenseManagerTool.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// LicenseConfirmPanel.xaml
    /// </summary>
    public partial class LicenseConfirmPanel : UserControl
    {
        public LicenseConfirmPanel()
        {
            this.InitializeComponent();
        }
    }
}
