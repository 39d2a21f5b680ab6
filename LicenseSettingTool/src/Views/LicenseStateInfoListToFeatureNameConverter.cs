/*
 * Joins the feature names of a list of license states into one string, one name per line in list
 * order, with no trailing newline. An empty list yields an empty string, any other input leaves
 * the target unset, and converting back throws.
 */
using NAZCA5.License.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    internal class LicenseStateInfoListToFeatureNameConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is List<LicenseStateInfo> licenseInfo))
            {
                return DependencyProperty.UnsetValue;
            }

            StringBuilder sb = new StringBuilder();
            bool isFirst = true;
            foreach (var feature in licenseInfo)
            {
                // The flag puts a line break before each name except the first.
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.AppendLine();
                }
                sb.Append(feature.FeatureName);
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
