#if LICENSE_SETTING_TOOL
namespace LicenseSettingTool.Views
#else
namespace LicenseManagerTool.Views
#endif
{
    using System.Windows;

    /// <summary>
    /// ActivationSettingDialog.xaml
    /// </summary>
    public partial class ActivationSettingDialog : Window
    {
        public ActivationSettingDialog()
        {
            // Loads the layout declared in the XAML; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
