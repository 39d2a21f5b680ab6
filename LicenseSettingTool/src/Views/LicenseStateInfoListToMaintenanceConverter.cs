/*
 * Writes one line per license state with a maintenance label, separated by line breaks with none
 * trailing. An empty list gives an empty string, non-list input leaves the target unset, and
 * converting back throws.
 */
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    internal class LicenseStateInfoListToMaintenanceConverter : IValueConverter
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
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.AppendLine();
                }
                // Manager states other than IsNotLocked and CanBeOccupied show the not-set text,
                // the same gate the feature version converter uses.
                if (feature.LicenseManagerState != ELicenseManagerState.IsNotLocked &&
                    feature.LicenseManagerState != ELicenseManagerState.CanBeOccupied)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListConverter_NotSet);
                }
                else if (feature.FeatureVersion == FeatureInfo.DefaultFeatureVersion)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToMaintenanceConverter_With);
                }
                else
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToMaintenanceConverter_No);
                }
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
