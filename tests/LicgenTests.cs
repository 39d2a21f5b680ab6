/*
 * These tests check license-string decoding and how the license XML model reads its fields. The
 * first shows a decode failure surfacing as a LicgenException that carries the decoder's status.
 * The second walks one feature through the special words and blank values that the parser maps to
 * fixed numbers and dates.
 */
using System;
using com.fenrotia.licgen.parser;
using telsalia.licgen.gs.licgen.enums;
using telsalia.licgen.xml;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// Licence-string decoding through the native decoder, and the licence XML model.
    /// </summary>
    public class LicgenTests
    {
        [Fact]
        public void Parse_DecoderRefuses_ThrowsLicgenExceptionWithDecoderStatus()
        {
            // This is the same kind of line that EnumerateLicenseStateInfoFromFile skips quietly.
            // Called directly, Parse throws instead.
            var e = Assert.Throws<fenrotia.licgen.LicgenException>(() => new fenrotia.licgen.LicgenContext().Parse("ABCD|EFGH|IJKL"));

            Assert.Equal((int)LicensingConstants.StatusCodes.FENROTIA_LICGEN_DECRYPT_FAIL, e.StatusCode);
            Assert.Equal("fenrotia_licgen_parse failed", e.ErrorMessage);
        }

        [Fact]
        public void LicenseParse_MapsSpecialWordsAndBlankActivationTimes()
        {
            // The same word maps differently by field: "No Limit" gives 0xffffffff for numLicenses
            // but 0 for trialSeconds. "No Check" gives DateTime.MinValue and "Never" gives
            // DateTime.MaxValue.
            const string xml =
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<license><feature>" +
                "<featureName>N5CAD</featureName><featureVersion>5.0</featureVersion>" +
                "<licType>0</licType><isStandalone>1</isStandalone>" +
                "<numLicenses>No Limit</numLicenses><softNumLicenses>25</softNumLicenses>" +
                "<clientLockingInfo><node><lockingCrit>0x10</lockingCrit><lockInfo>ABCD1234</lockInfo></node></clientLockingInfo>" +
                "<birthTime>No Check</birthTime><deathTime>Never</deathTime>" +
                "<activationBirthTime></activationBirthTime><activationExpiryTime> </activationExpiryTime>" +
                "<trialDays>30</trialDays><trialSeconds>No Limit</trialSeconds>" +
                "<licSource>1</licSource>" +
                "</feature></license>";

            var feature = License.Parse(xml).Feature;

            Assert.Equal("N5CAD", feature.FeatureName);
            Assert.Equal(0xffffffffL, feature.NumLicenses);
            Assert.Equal(25L, feature.SoftNumLicenses);
            Assert.Equal("ABCD1234", feature.ClientLockingInfo.Node.LockInfo);
            Assert.Equal(DateTime.MinValue, feature.BirthTime);
            Assert.Equal(DateTime.MaxValue, feature.DeathTime);
            Assert.Equal(DateTime.MaxValue, feature.ActivationBirthTime);
            // An empty activation time and one holding only a space both read as
            // DateTime.MaxValue.
            Assert.Equal(DateTime.MaxValue, feature.ActivationExpiryTime);
            Assert.Equal(30L, feature.TrialDays);
            Assert.Equal(0L, feature.TrialSeconds);
            Assert.Equal(ELicSource.LS_CLOUD_LEASE, feature.LicSource);
        }
    }
}
