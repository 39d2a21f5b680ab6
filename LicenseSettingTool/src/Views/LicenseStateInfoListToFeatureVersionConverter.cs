/*
 * Builds one line per license state describing its feature version limit. Line breaks go before
 * every entry but the first, so an empty list gives an empty string. Non-list input leaves the
 * target unset, and converting back throws.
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
    internal class LicenseStateInfoListToFeatureVersionConverter : IValueConverter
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
                // Only the states IsNotLocked and CanBeOccupied show version details. Every other
                // manager state, including H2rCommunicationError, shows the not-set text.
                if (feature.LicenseManagerState != ELicenseManagerState.IsNotLocked &&
                    feature.LicenseManagerState != ELicenseManagerState.CanBeOccupied)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListConverter_NotSet);
                }
                else if (feature.FeatureVersion == FeatureInfo.DefaultFeatureVersion)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToFeatureVersionConverter_NoLimit);
                }
                else
                {
                    // Any other version is placed into the limited text's format placeholder.
                    sb.AppendFormat(Properties.Resources.LicenseStateInfoListToFeatureVersionConverter_Limited, feature.FeatureVersion);
                }
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
