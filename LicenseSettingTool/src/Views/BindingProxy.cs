/*
 * Holds any object in its Data dependency property so XAML resources can reach a binding value.
 * Deriving from Freezable lets it take part in inheritance context.
 */
using System.Windows;

namespace LicenseSettingTool.Views
{
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this factory for cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get => this.GetValue(DataProperty);
            set => this.SetValue(DataProperty, value);
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(
                nameof(Data),
                typeof(object),
                typeof(BindingProxy),
                new UIPropertyMetadata(null));
    }
}
