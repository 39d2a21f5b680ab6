/*
 * Code-behind for the license state information dialog window; construction only loads its
 * XAML-defined content.
 */
namespace LicenseManagerTool.Views
{
    using System.Windows;

    /// <summary>
    /// LicenseStateInfoDialog.xaml
    /// </summary>
    public partial class LicenseStateInfoDialog : Window
    {
        public LicenseStateInfoDialog()
        {
            InitializeComponent();
        }
    }
}
