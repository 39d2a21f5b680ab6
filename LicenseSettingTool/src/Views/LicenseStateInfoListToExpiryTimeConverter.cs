/*
 * Renders a list of license states as one line per feature, describing when each expires. A line
 * break goes before every entry but the first, so the output has no trailing newline and an empty
 * list gives an empty string. A non-list value leaves the target unset. Text comes from localized
 * resources, and converting back throws.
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
    internal class LicenseStateInfoListToExpiryTimeConverter : IValueConverter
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
                // Features whose manager state is CanNotOccupied or H2rCommunicationError show the
                // not-set text instead of any date.
                if(feature.LicenseManagerState == NAZCA5.License.Models.Enums.ELicenseManagerState.CanNotOccupied ||
                   feature.LicenseManagerState == NAZCA5.License.Models.Enums.ELicenseManagerState.H2rCommunicationError)
                {
                    sb.Append(Properties.Resources.LicenseStateInfoListConverter_NotSet);
                }
                else
                {
                    if (feature.IsTrial)
                    {
                        // Trial statuses other than the three handled append nothing, which leaves
                        // that feature's line blank.
                        switch (feature.TrialCurrentStatus)
                        {
                            case telsalia.licensing.enums.ETrialCurrentStatus.NotYetBegun:
                                // The not-begun text is formatted with the total trial days, while
                                // the still-left text takes the remaining days.
                                sb.AppendFormat(Properties.Resources.LicenseStateInfoListToExpiryTimeConverter_NotYetBegun, feature.TrialDays);
                                break;
                            case telsalia.licensing.enums.ETrialCurrentStatus.StillLeft:
                                sb.AppendFormat(Properties.Resources.LicenseStateInfoListToExpiryTimeConverter_StillLeft, feature.TrialDaysLeft);
                                break;
                            case telsalia.licensing.enums.ETrialCurrentStatus.Exhausted:
                                sb.Append(Properties.Resources.LicenseStateInfoListToExpiryTimeConverter_Exhausted);
                                break;
                        }
                    }
                    else
                    {
                        // Expiry years of 2500 or later read as indefinite. Earlier dates use the
                        // current culture's short date format.
                        if (feature.ExpiryTime.Year >= 2500)
                        {
                            sb.Append(Properties.Resources.LicenseStateInfoListToExpiryTimeConverter_Indefinite);
                        }
                        else
                        {
                            sb.Append(feature.ExpiryTime.ToShortDateString());
                        }
                    }
                }
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
