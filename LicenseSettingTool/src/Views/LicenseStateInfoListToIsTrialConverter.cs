/*
 * Reduces a list of license states to one flag telling whether trial information applies. Non-list
 * input leaves the target unset, and converting back throws.
 */
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LicenseSettingTool.Views
{
    internal class LicenseStateInfoListToIsTrialConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is List<LicenseStateInfo> licenseInfo))
            {
                return DependencyProperty.UnsetValue;
            }
            // A non-trial feature whose LicenseState is ContainsError forces false even if trials
            // exist. Otherwise the result is true when at least one feature is a trial, so an
            // empty list gives false.
            if (licenseInfo.Where(l => !l.IsTrial).Where(l => l.LicenseState == ELicenseState.ContainsError).Any())
            {
                return false;
            }
            else
            {
                return licenseInfo.Where(l => l.IsTrial).Any();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException("Converting a bool to a LicenseStateInfoList is not supported.");
        #endregion
    }
}
