/*
 * Code-behind for the wizard frame control; the constructor only runs InitializeComponent to build
 * its markup.
 */
using System.Windows.Controls;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// WizardFrame.xaml の相互作用ロジック
    /// </summary>
    public partial class WizardFrame : UserControl
    {
        public WizardFrame()
        {
            InitializeComponent();
        }
    }
}
