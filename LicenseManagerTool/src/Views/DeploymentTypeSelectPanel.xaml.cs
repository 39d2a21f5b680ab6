/*
 * Code-behind that only loads the deployment type selection panel's XAML.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// DeploymentTypeSelectPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class DeploymentTypeSelectPanel : UserControl
    {
        public DeploymentTypeSelectPanel()
        {
            InitializeComponent();
        }
    }
}
