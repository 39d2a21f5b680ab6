/*
 * Code-behind for the main window; construction only loads the window's XAML-defined content.
 */
namespace LicenseManagerTool.Views
{
    using System.Windows;

    /// <summary>
    /// MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
