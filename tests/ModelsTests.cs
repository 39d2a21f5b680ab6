/*
 * These tests check how the shared models derive state from what they are given, and that enum
 * names used under different spellings share one value. License and product state come from
 * quantity and expiry. The activation-result values are kept apart from status codes by sign, and
 * fingerprint-name validation reports each broken rule as its own bit.
 */
using System;
using System.Linq;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// The shared models and enums as LicenseManagerTool and LicenseSettingTool use them.
    /// </summary>
    public class ModelsTests
    {
        [Fact]
        public void LicenseStateInfo_FromCatalogueFeatureWithEntitlementDates_IsExpiredPastItsEnd()
        {
            // The three feature fields are copied into the state info, which is checked by reading
            // them back.
            var feature = new FeatureInfo { FeatureID = "nazca5cad", FeatureName = "CAD", LicensePattern = "P" };

            // A quantity of 1 with an expiry one day in the past gives LicenseExpired.
            var info = new LicenseStateInfo(feature) { Quantity = 1, ExpiryTime = DateTime.Now.AddDays(-1) };

            Assert.Equal("nazca5cad", info.FeatureID);
            Assert.Equal("CAD", info.FeatureName);
            Assert.Equal("P", info.LicensePattern);
            Assert.Equal(ELicenseState.LicenseExpired, info.LicenseState);
            // With no quantity set, the same feature gives Invalid.
            Assert.Equal(ELicenseState.Invalid, new LicenseStateInfo(feature).LicenseState);
        }

        [Fact]
        public void ProductLicenseInfo_IsActivatedWhenAnyLicenseIs()
        {
            var product = new ProductInfo { ProductName = "NAZCA5 CAD", InstallLocation = @"..\CAD" };
            var expired = new LicenseStateInfo(new FeatureInfo()) { Quantity = 1, ExpiryTime = DateTime.Now.AddDays(-1), EntitlementID = "E-1" };
            var valid = new LicenseStateInfo(new FeatureInfo()) { Quantity = 1 };

            // One valid license is enough: the expired one does not pull the product state down,
            // so it reads Ready.
            var info = new ProductLicenseInfo(product) { LicenseStateInfoList = { expired, valid } };

            Assert.Equal(ELicenseState.Ready, info.LicenseState);
            // Only the expired license has an entitlement ID, and the product reports it.
            Assert.Equal("E-1", info.EntitlementID);
            Assert.Equal(product.ProductID, info.ProductID);
            Assert.Equal(EActivationResult.NotSet, info.ActivationResult);
        }

        [Fact]
        public void EnumNames_SetUnderOneNameAndReadUnderAnother_Meet()
        {
            // Each pair is two names for one value. Code can set a value under one name and test
            // it under the other, and the two still match.
            Assert.Equal(EActivationResult.Waiting, EActivationResult.Start);
            Assert.Equal(EActivationResult.Activating, EActivationResult.Start);
            Assert.Equal(EActivationResult.NotActivated, EActivationResult.IsPending);
            Assert.Equal(EActivationResult.Now, EActivationResult.IsPending);
            Assert.Equal(EActivationResult.Succeed, EActivationResult.Success);
            Assert.Equal(EActivationResult.Succeed, EActivationResult.Succeeded);
            Assert.Equal(EActivationResult.SecurityException, EActivationResult.SecurityError);
            Assert.Equal(EActivationResult.IOException, EActivationResult.IOError);
            Assert.Equal(EActivationResult.UnauthorizedAccessException, EActivationResult.UnauthorizedAccessError);
            Assert.Equal(EActivationResult.CheckLicenseAppNotFoundException, EActivationResult.InvalidByFatalError);
            Assert.Equal(ELicenseState.Expired, ELicenseState.LicenseExpired);
            Assert.Equal(ELicenseState.Error, ELicenseState.ContainsError);
            Assert.Equal(ELicenseState.Activated, ELicenseState.Ready);
            Assert.Equal(EProxyMode.USE, EProxyMode.Custom);
            Assert.Equal(EProxyMode.AUTO, EProxyMode.AutoDetect);
            Assert.Equal(ELicenseManagerState.IsNotLocked, ELicenseManagerState.Release);
            Assert.Equal(ELicenseManagerState.CanBeOccupied, ELicenseManagerState.Acquire);
            Assert.Equal(ELicenseManagerState.H2rCommunicationError, ELicenseManagerState.AccessError);
            // Original is the name that stands at 1 in ELicenseType.
            Assert.Equal(ELicenseType.Original, (ELicenseType)1);
        }

        [Fact]
        public void EActivationResult_NamedValuesCollideWithNoStatusCode()
        {
            // Licensing status codes and checker exit codes are positive; only Success is 0.
            Assert.All(Enum.GetValues(typeof(EActivationResult)).Cast<EActivationResult>().Where(r => r != EActivationResult.Success),
                r => Assert.True((int)r < 0, r.ToString()));
            // Every other named value is below zero, so a checked result can be told apart from
            // any status or exit code by its sign.
            Assert.Equal(0, (int)EActivationResult.Success);
        }

        [Fact]
        public void ErrorCheckFingerprintFriendlyName_SetsOneBitPerRule()
        {
            // A valid name gives 0. An empty name gives 1, 65 characters give 2, and a tab gives
            // 4. A name that breaks several rules would combine the bits.
            Assert.Equal(0, new ActivationSetting { FingerprintFriendlyName = "PC-01" }.ErrorCheckFingerprintFriendlyName());
            Assert.Equal(1, new ActivationSetting().ErrorCheckFingerprintFriendlyName());
            Assert.Equal(2, new ActivationSetting { FingerprintFriendlyName = new string('a', 65) }.ErrorCheckFingerprintFriendlyName());
            Assert.Equal(4, new ActivationSetting { FingerprintFriendlyName = "PC\t01" }.ErrorCheckFingerprintFriendlyName());
        }
    }
}
