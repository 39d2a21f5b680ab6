/*
 * These tests check how the licensing runtime's XML replies turn into results, and how a status in
 * a reply becomes a LicensingException. The first test goes through the LicensingManager singleton
 * and finally releases it. The second parses a canned feature reply directly.
 */
using telsalia.licensing;
using telsalia.licensing.data;
using telsalia.licensing.enums;
using System;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// Reply parsing and LicensingException wrapping that feature enumeration rests on. Tests
    /// that use the LicensingManager singleton share this collection so that they never run at once.
    /// </summary>
    [Collection("LicensingManager.Instance")]
    public class LicensingManagerTests
    {
        [Fact]
        public void GetFeatureInfoByName_ReplyWithStatusElement_ThrowsItsCodeAndMessage()
        {
            // Finally runs even when an assertion fails, so the singleton is always released
            // before the next test in the collection.
            try
            {
                LicensingManager.Instance.Initialize("localhost");
                // The reply for the feature carries a status element, and both its code and its
                // message are thrown, not returned.
                var e = Assert.Throws<LicensingException>(() => LicensingManager.Instance.GetFeatureInfo("N5CAD"));
                Assert.Equal(210133, e.Status);
                Assert.Equal("Feature not found.", e.Message);
            }
            finally
            {
                LicensingManager.Instance.Finally();
            }
        }

        [Fact]
        public void GetFeatureInfoResultParse_FeatureReply_ReadsNumericEnumsAndUnlimitedExpiry()
        {
            // Worked mapping: licType 1 becomes LT_TRIAL, licSource 1 becomes LS_CLOUD_LEASE,
            // trialCurrentStatus 2 becomes TCS_EXHAUSTED, deathTime -1 becomes DateTime.MaxValue,
            // and an empty featureVersion stays an empty string.
            var result = GetFeatureInfoResult.Parse(
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><sentinelInfo><feature>" +
                "<featureName>N5CAD</featureName><featureVersion></featureVersion>" +
                "<licType>1</licType><licSource>1</licSource><numLicenses>3</numLicenses>" +
                "<deathTime>-1</deathTime><trialCurrentStatus>2</trialCurrentStatus>" +
                "</feature></sentinelInfo>");

            // The reply has no status element, so StatusInfo stays null and only FeatureInfo is
            // filled.
            Assert.Null(result.StatusInfo);
            Assert.Equal("N5CAD", result.FeatureInfo.FeatureName);
            Assert.Equal(string.Empty, result.FeatureInfo.FeatureVersion);
            Assert.Equal(ELicType.LT_TRIAL, result.FeatureInfo.LicType);
            Assert.Equal(ELicSource.LS_CLOUD_LEASE, result.FeatureInfo.LicSource);
            Assert.Equal(3, result.FeatureInfo.NumLicenses);
            Assert.Equal(DateTime.MaxValue, result.FeatureInfo.ExpiryTime);
            Assert.Equal(ETrialCurrentStatus.TCS_EXHAUSTED, result.FeatureInfo.TrialCurrentStatus);
        }
    }
}
