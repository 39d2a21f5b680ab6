using System;
using System.Xml.Serialization;

namespace telsalia.licensing.enums
{
    /// <summary>
    /// Source type of the license file.
    /// </summary>
    public enum ELicSource
    {
        /// <summary>
        /// Not a cloud lease.
        /// </summary>
        [XmlEnum("0")]
        LS_NOT_CLOUD_LEASE = 0,
        /// <summary>
        /// Cloud lease.
        /// </summary>
        [XmlEnum("1")]
        LS_CLOUD_LEASE = 1,
    }

    /// <summary>
    /// Type of the license.
    /// </summary>
    public enum ELicType
    {
        /// <summary>
        /// Regular purchased license
        /// </summary>
        [XmlEnum("0")]
        LT_NORMAL = 0,
        /// <summary>
        /// Trial license
        /// </summary>
        [XmlEnum("1")]
        LT_TRIAL = 1,
    }

    /// <summary>
    /// Version of the License Manager that generated this license.
    /// </summary>
    public enum ELicenseVersion : long
    {
        /// <summary>
        /// Invalid version
        /// </summary>
        LV_NOT_DEFINED = 0xFFFFFFFF,
        /// <summary>
        /// License manager version earlier than v7.0
        /// </summary>
        LV_EARLIER_V7 = 0,    
        /// <summary>
        /// License manager version v7.0
        /// </summary>
        LV_LICENSE_V7 = 0x07000000,
        /// <summary>
        /// License manager version v8.0
        /// </summary>
        LV_LICENSE_V8 = 0x07030000, 
        /// <summary>
        /// License manager version v9.0
        /// </summary>
        LV_LICENSE_V9 = 0x07030001,
        /// <summary>
        /// License manager version v10.0.0
        /// </summary>
        LV_LICENSE_V10 = 0x08000000,
        /// <summary>
        /// License manager version v10.0.1
        /// </summary>
        LV_LICENSE_V11 = 0x08100000,
        /// <summary>
        /// License manager version v10.0.2
        /// </summary>
        LV_LICENSE_V12 = 0x08230000,
        /// <summary>
        /// License manager version v10.1.0
        /// </summary>
        LV_LICENSE_V13 = 0x08400000,
        /// <summary>
        /// License manager version v10.2.0
        /// </summary>
        LV_LICENSE_V14 = 0x08500000,
        /// <summary>
        /// License manager version v10.3.0
        /// </summary>
        LV_LICENSE_V15 = 0x08600000,
        /// <summary>
        /// License manager version v10.5.0
        /// </summary>
        LV_LICENSE_V16 = 0x09000000,
        /// <summary>
        /// License manager version v10.6.0
        /// </summary>
        LV_LICENSE_V17 = 0x09100000,
        /// <summary>
        /// License manager version v10.7.0
        /// </summary>
        LV_LICENSE_V18 = 0x09200000,
        /// <summary>
        /// License manager version v10.8.0
        /// </summary>
        LV_LICENSE_V19 = 0x09410000,
        /// <summary>
        /// License manager version v10.8.0
        /// </summary>
        LV_LICENSE_V20 = 0x09500000,
    }

    /// <summary>
    /// For UDM lease...Set to 1 for USED else-wise zero.
    /// </summary>
    public enum ELocalRequestLockCritFlag
    {
        /// <summary>
        /// Not-used for UDM lease.
        /// </summary>
        [XmlEnum("0")]
        LRLCF_NOT_USED = 0,
        /// <summary>
        /// Used for UDM lease.
        /// </summary>
        [XmlEnum("1")]
        LRLCF_USED = 1,
    }

    /// <summary>
    /// Selectors for the locking types.
    /// </summary>
    public enum ELockSelector
    {
        /// <summary>
        /// ALADDIN hardware key
        /// </summary>
        ID_PROM = 0x1,       //  1, hexidecimal padded: 0x0001
        /// <summary>
        /// IP address
        /// </summary>
        IPAddress = 0x2,       //  2, hexidecimal padded: 0x0002
        /// <summary>
        /// Disk Id
        /// </summary>
        DiskID = 0x4,       //  4, hexidecimal padded: 0x0004
        /// <summary>
        /// Hostname
        /// </summary>
        HostName = 0x8,       //  8, hexidecimal padded: 0x0008
        /// <summary>
        /// Ethernet Address
        /// </summary>
        EthernetAddress = 0x10,      // 16, hexidecimal padded: 0x0010
        /// <summary>
        /// Computer ID
        /// </summary>
        ComputerIDKey = 0x80,      // 128, hexidecimal padded: 0x0080
        /// <summary>
        /// Hard disk sub-sequence of serial number.
        /// </summary>
        HardDiskSerial = 0x800,     // 2048, hexidecimal padded: 0x0800
        /// <summary>
        /// CPU information string.
        /// </summary>
        CPUInfoString = 0x1000,    // 4096, hexidecimal padded: 0x1000
        /// <summary>
        /// Universally unique identifier (UUID)
        /// </summary>
        UUID = 0x2000,    // 8192, hexidecimal padded: 0x2000
        /// <summary>
        /// Custom string for per-station uniqueness.
        /// </summary>
        StandardCustom = 0x100,    // 256, hexidecimal padded: 0x0100
        /// <summary>
        /// Custom string for per-station uniqueness.
        /// </summary>
        ExtendedCustom = 0x400,    // 1024, hexidecimal padded: 0x0400
        /// <summary>
        /// All of the above
        /// </summary>
        ALL = ID_PROM | IPAddress | DiskID | HostName | EthernetAddress | ComputerIDKey | HardDiskSerial | CPUInfoString | UUID | StandardCustom | ExtendedCustom,
    }

    /// <summary>
    /// Locking criteria.
    /// </summary>
    public enum ELockingCriteria
    {
        /// <summary>
        /// No locking
        /// </summary>
        LC_NO_LOCKING = 0x0000,      // 0000, hexidecimal padded: 0x0000
        /// <summary>
        /// Sentinel HL protection key
        /// </summary>
        LC_FENROTIA_LOCK_ID_PROM = 0x0001,      // 0001, hexidecimal padded: 0x0001
        /// <summary>
        /// IP Address
        /// </summary>
        LC_FENROTIA_LOCK_IP_ADDR = 0x0002,      // 0002, hexidecimal padded: 0x0002
        /// <summary>
        /// Disk ID
        /// </summary>
        LC_FENROTIA_LOCK_DISK_ID = 0x0004,      // 0004, hexidecimal padded: 0x0004
        /// <summary>
        /// Host Name
        /// </summary>
        LC_FENROTIA_LOCK_HOSTNAME = 0x0008,      // 0008, hexidecimal padded: 0x0008
        /// <summary>
        /// Ethernet address
        /// </summary>
        LC_FENROTIA_LOCK_ETHERNET = 0x0010,      // 0010, hexidecimal padded: 0x0010
        /// <summary>
        /// Portable server
        /// </summary>
        LC_FENROTIA_LOCK_PORTABLE_SERV = 0x0080,      // 0080, hexidecimal padded: 0x0080
        /// <summary>
        /// User-defined
        /// </summary>
        LC_FENROTIA_LOCK_CUSTOM = 0x0200,      // 0200, hexidecimal padded: 0x0200
        /// <summary>
        /// User-defined (1024 bytes)
        /// </summary>
        LC_FENROTIA_LOCK_CUSTOMEX = 0x0400,      // 0400, hexidecimal padded: 0x0400
        /// <summary>
        /// Hard disk sub-sequence of serial number.
        /// </summary>
        LC_FENROTIA_LOCK_HARD_DISK_SERIAL = 0x0800,      // 2048, hexidecimal padded: 0x0800
        /// <summary>
        /// CPU information
        /// </summary>
        LC_FENROTIA_LOCK_CPU_INFO = 0x1000,     // 4096, hexidecimal padded: 0x1000
        /// <summary>
        /// Universally unique identifier (UUID)
        /// </summary>
        LC_FENROTIA_LOCK_UUID = 0x2000,     // 8192, hexidecimal padded: 0x2000
    }

    /// <summary>
    /// Flag for log encryption level.
    /// </summary>
    public enum ELogEncryptLevel
    {
        /// <summary>
        /// Requester not registered as administrator.
        /// </summary>
        [XmlEnum("0")]
        LEL_ADMINISTRATOR = 0,
        /// <summary>
        /// There is nothing to be done, no tampering detected, logs may not be generated.
        /// </summary>
        [XmlEnum("1")]
        LEL_NOTING_TO_DO = 1,
        /// <summary>
        /// Server detects tampering.
        /// </summary>
        [XmlEnum("2")]
        LEL_DETECT_TAMPER = 2,
        /// <summary>
        /// Generates encrypted logs.
        /// </summary>
        [XmlEnum("3")]
        LEL_ENCRYPT = 3,
        /// <summary>
        /// Generates non-encrypted logs.
        /// </summary>
        [XmlEnum("4")]
        LEL_WITHOUT_TAMPER = 4,
    }

    /// <summary>
    /// To determine whether majority rule indicator is turned on or off.
    /// </summary>
    public enum EMajorityRule
    {
        /// <summary>
        /// Off - Majority check is disabled.
        /// </summary>
        [XmlEnum("0")]
        MR_OFF = 0x0,
        /// <summary>
        /// On - Majority check is enabled.
        /// </summary>
        [XmlEnum("1")]
        MR_ON = 0x1,
    }

    /// <summary>
    /// Criteria used by Sentinel RMS license manager to ensure that multiple instances of
    /// the application can share licenses.
    /// </summary>
    public enum ESharingCriteria
    {
        /// <summary>
        /// No sharing - Two instances of the application cannot share licenses.
        /// </summary>
        [XmlEnum("0")]
        SC_NO_SHARING = 0,
        /// <summary>
        /// Two instances have the same username and share
        /// </summary>    
        [XmlEnum("1")]
        SC_USER_NAME = 1,
        /// <summary>
        /// Two instances run on the same system and share
        /// </summary>    
        [XmlEnum("2")]
        SC_SYSTEM = 2,
        /// <summary>
        /// Two instances have the same $DISPLAY environment
        /// variable and share
        /// </summary>    
        [XmlEnum("3")]
        SC_X_DISPLAY_ID = 3,
        /// <summary>
        /// Two instances share when the operating system accepts the custom sharing key
        /// </summary>    
        [XmlEnum("4")]
        SC_CUSTOM = 4,
    }

    /// <summary>
    /// Current usage status of the trial license.
    /// </summary>
    public enum ETrialCurrentStatus
    {
        /// <summary>
        /// Trial not yet started
        /// </summary>    
        [XmlEnum("0")]
        TCS_NOT_YET_BEGUN = 0,
        /// <summary>
        /// Trial period still left that can be used
        /// </summary>    
        [XmlEnum("1")]
        TCS_STILL_LEFT = 1,
        /// <summary>
        /// Trial period or number of runs exhausted
        /// </summary>    
        [XmlEnum("2")]
        TCS_EXHAUSTED = 2,
        NotYetBegun = TCS_NOT_YET_BEGUN,
        StillLeft = TCS_STILL_LEFT,
        Exhausted = TCS_EXHAUSTED,
    }

    /// <summary>
    /// Setting to check whether use on a VM is allowed.
    /// </summary>
    public enum EVmDetection
    {
        /// <summary>
        /// Usage on VM is allowed.
        /// </summary>
        [XmlEnum("0")]
        VD_ALLOWED = 0,
        /// <summary>
        /// Usage on VM is not allowed.
        /// </summary>
        [XmlEnum("1")]
        VD_NOT_ALLOWED = 1,
    }

}
