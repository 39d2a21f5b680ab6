/*
 * WPF value converter that turns a list of LicenseStateInfo entries into multi-line text, one
 * localized resource message per entry chosen from its LicenseManagerState. Entries appear in list
 * order, separated by line breaks. Only the forward direction is supported; ConvertBack throws.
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
    /// <summary>
    /// Status text of the licence manager per entry, one line each.
    /// </summary>
    internal class LicenseStateInfoListToLicenseManagerStateConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and any value that is not a List<LicenseStateInfo>, such as an array, return
            // UnsetValue, which tells the binding engine to use its FallbackValue or the
            // property's default.
            if (!(value is List<LicenseStateInfo> licenseInfo))
            {
                return DependencyProperty.UnsetValue;
            }

            StringBuilder sb = new StringBuilder();
            // The line break is written before every entry except the first, so there is no
            // trailing newline. For example, three entries give two line breaks.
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

                // Each state maps to exactly one resource string, so the output always has one
                // line per entry.
                switch (feature.LicenseManagerState)
                {
                    case ELicenseManagerState.IsNotLocked:
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_NotSet);
                        break;

                    case ELicenseManagerState.CanBeOccupied:
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_Authenticable);
                        break;

                    // CanNotOccupied and Occupied deliberately share one message.
                    case ELicenseManagerState.CanNotOccupied://[v.1.6.1]：ほかのPCが、sentinelで管理しているLMに認証済み
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_Unauthenticateable);
                        break;

                    case ELicenseManagerState.Occupied://[v.1.6.1]：認証拒否中　：　他のPC(認証済み)が、そのままロックオブジェクトを利用している状態
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_Unauthenticateable);
                        break;

                    case ELicenseManagerState.H2rCommunicationError://[v.1.6.1]:通信できていない（上記5パターン以外）※ロックオブジェクトの再取得
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_CommunicationError);
                        break;

                    // Catches every state not listed above, so new enum values show the
                    // unknown-error text.
                    default: // H2rUnknownError等
                        sb.Append(Properties.Resources.LicenseStateInfoListToLicenseManagerStateConverter_UnknownError);
                        break;
                }
            }
            // An empty list skips the loop and returns an empty string, not UnsetValue.
            return sb.ToString();
        }

        /// <summary>
        /// Because this throws, bindings that use the converter must be one-way or OneTime.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a string to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
