/*
 * Lists the license quantity of each license state, one per line with no trailing newline. An
 * empty list gives an empty string, non-list input leaves the target unset, and converting back
 * throws.
 */
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    internal class LicenseStateInfoListToQuantityConverter : IValueConverter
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
                // Only an H2rCommunicationError state hides the count behind the not-set text.
                // Unlike the version and expiry converters, other states such as CanNotOccupied
                // still show their quantity.
                if (feature.LicenseManagerState == ELicenseManagerState.H2rCommunicationError)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListConverter_NotSet);
                }
                else
                {
                    sb.Append(feature.Quantity);
                }
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
