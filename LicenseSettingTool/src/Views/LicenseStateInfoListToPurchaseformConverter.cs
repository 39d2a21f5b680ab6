/*
 * Turns the purchase form code of each license state into display text, one line per feature in
 * list order, with no trailing newline. An empty list gives an empty string. Non-list input leaves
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
    internal class LicenseStateInfoListToPurchaseformConverter : IValueConverter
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
                // The flag adds the line break before each entry except the first.
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.AppendLine();
                }
                // Only the three known codes map to localized resources. String.Equals is an
                // ordinal, case-sensitive comparison, so variants such as lowercase codes fall
                // through to the raw value.
                if (feature.Purchaseform.Equals("SS"))
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToPurchaseformConverter_SS);
                }
                else if (feature.Purchaseform.Equals("PKG"))
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToPurchaseformConverter_PKG);
                }
                else if (feature.Purchaseform.Equals("TR"))
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListToPurchaseformConverter_TR);
                }
                else
                {
                    // Unrecognized codes are shown unchanged, so a new code still appears even
                    // without a resource entry.
                    sb.Append(feature.Purchaseform);
                }
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
