#if LICENSE_SETTING_TOOL
namespace LicenseSettingTool.Views
#else
namespace LicenseManagerTool.Views
#endif
{
    using System.Windows;

    /// <summary>
    /// ProxySettingDialog.xaml
    /// </summary>
    public partial class ProxySettingDialog : Window
    {
        public ProxySettingDialog()
        {
            InitializeComponent();
        }
    }
}
