/*
 * Code-behind for a WPF window whose constructor only builds the layout declared in its XAML.
 */
namespace LicenseManagerTool.Views {
    
    
    /// <summary>
    /// LoggingSettingDialog
    /// </summary>
    public partial class LoggingSettingDialog : System.Windows.Window {
        
        public LoggingSettingDialog() {
            InitializeComponent();
        }
    }
}
