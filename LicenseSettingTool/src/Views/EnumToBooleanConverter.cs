/*
 * Maps an enum property to radio buttons. Each button passes one enum member name as
 * ConverterParameter, is checked when the value equals that member, and writes that member back
 * when checked.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    internal class EnumToBooleanConverter : IValueConverter
    {
        #region IValueConverter メンバ

        // モデルの列挙クラスの値から、ラジオボタンのチェック true/false を返します。
        // モデル(enum)=>VIewModel
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Undefined values, such as unnamed numeric casts, leave the target unset rather than
            // unchecked.
            if (Enum.IsDefined(value.GetType(), value) == false)
            {
                return DependencyProperty.UnsetValue;
            }

            // Example: value Mode.B with parameter "B" gives true, and with "A" gives false.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);
            return parameterValue.Equals(value);
        }

        // ラジオボタンのチェック true/false をモデルの列挙クラスに変換して返します。
        // VIewModel=>モデル(enum)
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Only a checked button writes back. Unchecking returns UnsetValue, so the button
            // being cleared does not overwrite the model.
            if (true.Equals(value) == false)
            {
                return DependencyProperty.UnsetValue;
            }

            return Enum.Parse(targetType, parameterString);
        }
        #endregion
    }
}
