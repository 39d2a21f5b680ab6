/*
 * Code-behind that only loads the activation finish panel's XAML.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// ActivationFinishPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class ActivationFinishPanel : UserControl
    {
        public ActivationFinishPanel()
        {
            InitializeComponent();
        }
    }
}
