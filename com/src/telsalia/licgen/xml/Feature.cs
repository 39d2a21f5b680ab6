/*
 * Maps the feature element of a license XML document for XmlSerializer. Most elements are kept as
 * raw strings. Counts, times and trial limits are held in typed [XmlIgnore] properties. The
 * serializer reaches those values through string wrapper properties, which turn sentinel texts
 * such as "No Limit", "No Check" and "Never" into special numeric or DateTime values and back
 * again. The serializer calls the wrapper setters when it reads and the getters when it writes, so
 * the typed properties hold the working values.
 */
using System;
using System.Xml.Serialization;
using telsalia.licgen.gs.licgen.enums;
using telsalia.licgen.gs.licgen.extensions;

namespace telsalia.licgen.xml
{
    [XmlRoot("feature")]
    public class Feature
    {
        [XmlElement("featureName")]
        public string FeatureName { get; set; }
        
        [XmlElement("featureVersion")]
        public string FeatureVersion { get; set; }

        [XmlElement("codeType")]
        public string CodeType { get; set; }
        
        /// <summary>
        /// XmlSerializer needs integer text in this element, and non-numeric text makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("licType")]
        public int LicType { get; set; }
        
        [XmlElement("isStandalone")]
        public int IsStandalone { get; set; }
        
        [XmlElement("isAdditive")]
        public string IsAdditive { get; set; }
        
        [XmlElement("licenseOutputFormat")]
        public string LicenseOutputFormat { get; set; }
        
        /// <summary>
        /// Reading "No Limit" stores 0xffffffff (4294967295) in NumLicenses. Writing turns any
        /// value of 4294967295 or more back into "No Limit", so a value such as 5000000000 comes
        /// back as 4294967295 after a round trip.
        /// </summary>
        [XmlElement("numLicenses")]
        public string NumLicensesStr { get => ConvertLongToString(NumLicenses); set => NumLicenses = ConvertStringToLong(value);}
        
        [XmlIgnore]
        public long NumLicenses { get; set; }
        
        /// <summary>
        /// Uses the same mapping as NumLicensesStr, applied to SoftNumLicenses.
        /// </summary>
        [XmlElement("softNumLicenses")]
        public string SoftNumLicensesStr { get => ConvertLongToString(SoftNumLicenses); set => SoftNumLicenses = ConvertStringToLong(value); }
        
        [XmlIgnore]
        public long SoftNumLicenses { get; set; }
        
        [XmlElement("keyLifeTime")]
        public string KeyLifeTime { get; set; }
        
        /// <summary>
        /// XmlSerializer leaves this null when the element is absent, and ServerLockingInfo
        /// likewise.
        /// </summary>
        [XmlElement("clientLockingInfo")]
        public ClientLockingInfo ClientLockingInfo { get; set; }
        
        [XmlElement("serverLockingInfo")]
        public ServerLockingInfo ServerLockingInfo { get; set; }
        
        [XmlElement("sharingCrit")]
        public string SharingCrit { get; set; }
        
        [XmlElement("sharingLimit")]
        public string SharingLimit { get; set; }
        
        [XmlElement("holdingCrit")]
        public string HoldingCrit { get; set; }
        
        [XmlElement("holdTime")]
        public string HoldTime { get; set; }
        
        [XmlElement("checkTimeTamper")]
        public string CheckTimeTamper { get; set; }
        
        [XmlElement("isRedundant")]
        public string IsRedundant { get; set; }
        
        [XmlElement("majorityRule")]
        public string MajorityRule { get; set; }
        
        [XmlElement("subNetInfo")]
        public string SubNetInfo { get; set; }
        
        [XmlElement("isCommuter")]
        public string IsCommuter { get; set; }
        
        [XmlElement("commuterMaxCheckoutDays")]
        public string CommuterMaxCheckoutDays { get; set; }
        
        [XmlElement("logEncryptLevel")]
        public string LogEncryptLevel { get; set; }
        
        [XmlElement("localRequestLockCritFlag")]
        public string LocalRequestLockCritFlag { get; set; }
        
        [XmlElement("localRequestLockCritRequired")]
        public string LocalRequestLockCritRequired { get; set; }
        
        [XmlElement("localRequestLockCritFloat")]
        public string LocalRequestLockCritFloat { get; set; }
        
        [XmlElement("localRequestLockCritMinNum")]
        public string LocalRequestLockCritMinNum { get; set; }
        
        [XmlElement("gracePeriodFlag")]
        public string GracePeriodFlag { get; set; }
        
        [XmlElement("gracePeriodCalendarDays")]
        public string GracePeriodCalendarDays { get; set; }
        
        [XmlElement("gracePeriodElapsedHours")]
        public string GracePeriodElapsedHours { get; set; }
        
        [XmlElement("vendorInfo")]
        public string VendorInfo { get; set; }
        
        [XmlElement("plainVendorInfo")]
        public string PlainVendorInfo { get; set; }
        
        [XmlElement("licenseVendorInfo")]
        public string LicenseVendorInfo { get; set; }
        
        [XmlElement("licenseVersion")]
        public string LicenseVersion { get; set; }
        
        [XmlIgnore]
        public DateTime BirthTime { get; set; }
        
        /// <summary>
        /// Reading "No Check" gives MinValue and "Never" gives MaxValue. Any other text goes
        /// through DateTime.TryParse, and text it rejects also becomes MinValue. Writing produces
        /// Unix seconds unless the value is one of the two sentinels.
        /// </summary>
        [XmlElement("birthTime")]
        public string BirthTimeString {
            get => BirthTime.ToLicGenString();
            set => BirthTime = value.ToLicGenDateTime();
        }
        
        [XmlIgnore]
        public DateTime DeathTime { get; set; }
        
        /// <summary>
        /// A missing element leaves DeathTime at default(DateTime). That equals MinValue, so it is
        /// written back as "No Check".
        /// </summary>
        [XmlElement("deathTime")]
        public string DeathTimeString
        {
            get => DeathTime.ToLicGenString();
            set => DeathTime = value.ToLicGenDateTime();
        }

        [XmlIgnore] 
        public DateTime ActivationBirthTime { get; set; }
        
        /// <summary>
        /// Empty or whitespace text means MaxValue here, with no sentinel words. Other text goes
        /// through DateTime.Parse, which throws a FormatException during deserialization if it
        /// rejects the text. AdjustToUniversal converts times that carry an offset to UTC. Writing
        /// uses DateTime.ToString(), so the output follows the current culture and is not Unix
        /// seconds.
        /// </summary>
        [XmlElement("activationBirthTime")]
        public string ActivationBirthTimeString
        {
            get => ActivationBirthTime.ToString();
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    ActivationBirthTime = DateTime.MaxValue;
                else
                    ActivationBirthTime = DateTime.Parse(value, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            }
        } 
        
        [XmlIgnore] 
        public DateTime ActivationExpiryTime { get; set; }
        
        /// <summary>
        /// Uses the same rules as ActivationBirthTimeString: blank text means MaxValue, and other
        /// text is parsed and adjusted to UTC.
        /// </summary>
        [XmlElement("activationExpiryTime")]
        public string ActivationExpiryTimeString
        {
            get => ActivationExpiryTime.ToString();
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    ActivationExpiryTime = DateTime.MaxValue;
                else
                    ActivationExpiryTime = DateTime.Parse(value, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            }
        }
        
        [XmlIgnore]
        public long TrialDays { get; set; }
        
        /// <summary>
        /// Zero and "No Limit" are the same value. A TrialDays of 0 is written as "No Limit", and
        /// "No Limit" reads back as 0. Other text goes through long.Parse, which throws on empty or
        /// non-numeric input. Unlimited is 0 here, whereas NumLicensesStr uses 0xffffffff.
        /// </summary>
        [XmlElement("trialDays")]
        public string TrialDaysString
        {
            get
            {
                if (TrialDays == 0)
                    return "No Limit";
                return TrialDays.ToString();
            }
            set
            {
                if (value == "No Limit")
                {
                    TrialDays = 0;
                    return;
                }
                TrialDays = long.Parse(value);
            }
        }
        
        [XmlIgnore] 
        public long TrialSeconds { get; set; }
        
        /// <summary>
        /// Uses the same mapping as TrialDaysString, where 0 stands for "No Limit".
        /// </summary>
        [XmlElement("trialSeconds")]
        public string TrialSecondsString
        {
            get
            {
                if (TrialSeconds == 0)
                    return "No Limit";
                return TrialSeconds.ToString();
            }
            set
            {
                if (value == "No Limit")
                {
                    TrialSeconds = 0;
                    return;
                }
                TrialSeconds = long.Parse(value);
            }
        }
        
        [XmlElement("vmDetection")]
        public string VmDetection { get; set; }
        
        [XmlElement("eid")]
        public string EID { get; set; }
        
        [XmlElement("fid")]
        public string FID { get; set; }
        
        [XmlElement("pid")]
        public string PID { get; set; }
        
        [XmlElement("aid")]
        public string AID { get; set; }
        
        [XmlElement("cloudUsageFlag")]
        public string CloudUsageFlag { get; set; }
        
        /// <summary>
        /// The value is serialized through its XmlEnum names, so the element text is "0" or "1",
        /// and any other text fails deserialization.
        /// </summary>
        [XmlElement("licSource")]
        public ELicSource LicSource { get; set; }
        
        [XmlElement("licenseGenerationTime")]
        public long LicenseGenerationTime { get; set; }

        #region Private Functions
        
        /// <summary>
        /// Values at or above 0xffffffff (4294967295) are written as "No Limit". Negative values
        /// are written as plain numbers.
        /// </summary>
        private string ConvertLongToString(long value) {
            if (value >= 0xffffffff) {
                return "No Limit";
            }
            return value.ToString();
        }

        /// <summary>
        /// Reverses ConvertLongToString for the sentinel. Any other text goes through long.Parse,
        /// so an empty or non-numeric element throws during deserialization.
        /// </summary>
        private long ConvertStringToLong(string value)
        {
            if (value == "No Limit")
            {
                return 0xffffffff;
            }
            return long.Parse(value);
        }

        #endregion
    }
}
