/*
 * A toggle button that opens its own context menu below itself. IsChecked is bound to the menu's
 * IsOpen, so toggling the button opens or closes the menu, and closing the menu unchecks the
 * button.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    public sealed class DropDownMenuButton : ToggleButton
    {
        public DropDownMenuButton()
        {
            var binding = new Binding("ContextMenu.IsOpen")
            {
                Source = this,
            };

            this.SetBinding(IsCheckedProperty, binding);

            this.Loaded += this.DropDownMenuButton_Loaded;
        }

        /// <summary>
        /// Needs a ContextMenu to be set by load time, and anchors that menu under the button.
        /// </summary>
        private void DropDownMenuButton_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ContextMenu.PlacementTarget = this;
            this.ContextMenu.Placement = PlacementMode.Bottom;
            this.ContextMenu.Opened += this.ContextMenu_Opened;
            this.ContextMenu.Closed += this.ContextMenu_Closed;
        }

        /// <summary>
        /// Turning off hit testing while the menu is open keeps a click on the button from toggling
        /// it again as the menu closes.
        /// </summary>
        private void ContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e) => this.IsHitTestVisible = false;

        private void ContextMenu_Closed(object sender, System.Windows.RoutedEventArgs e) => this.IsHitTestVisible = true;
    }
}
