/*
 * A command-line probe that reports through its exit code whether a licence login succeeds, either
 * against a local licence server or against standalone licence files under an install directory
 * read from the registry. Main picks the mode from the first argument and passes the second as the
 * usage string. Each login attempt brackets calls on the shared LicensingManager singleton between
 * Initialize and Finally. A standalone success also copies configuration files next to the
 * executable and briefly reopens the licence file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using telsalia.licensing;
using telsalia.licensing.data;
using Microsoft.Win32;

namespace LeaveLoginHistoryApp
{
    class Program
    {
        /// <summary>
        /// Both file names are looked for beside a licence file and, if present, copied into the
        /// executable's directory by UploadUsageData.
        /// </summary>
        public static string scpFileName_9_7 = "sntlcloudp_configuration_godosolutioninc.xml";
        public static string scpFileName_10_2 = "sntlcloudp_configuration_godosolution.xml";
        /// <summary>
        /// Relative paths, combined with the install directory; their order is the order in which
        /// standalone licence files are tried.
        /// </summary>
        static IEnumerable<string> LicenseFilePathList
        {
            get
            {
                yield return @"Cad\lservrc";
                yield return @"CamMill\lservrc";
                yield return @"CamLathe\lservrc";
                yield return @"CamWire\lservrc";
                yield return @"CamWireOp\lservrc";
                yield return @"SimMill\lservrc";
                yield return @"SimLathe\lservrc";
                yield return @"SimWire\lservrc";
                yield return @"DNC\lservrc";
            }
    }

    /// <summary>
    /// The order is the priority used in network mode: for each name in turn, every server feature
    /// with that exact name is tried. So if the server offers both "CAD" and "N5CAD", "N5CAD" is
    /// tried first. Features not listed here are never tried in network mode.
    /// </summary>
    private static IEnumerable<string> FeatureNameList
    {
        get
        {
            yield return "N5CAD";
            yield return "N5CAMMill";
            yield return "N5CAMLathe";
            yield return "N5CAMWire";
            yield return "N5CAMWireOption";
            yield return "N5SIMMill";
            yield return "N5SIMLathe";
            yield return "N5SIMWire";
            yield return "N5DNC";
            yield return "NAZCA5_CAD_TOP";
            yield return "NAZCA5_CAM_Mill_EVRIFEN";
            yield return "NAZCA5_CAD_EVRIFEN";
            yield return "NAZCA5_CAM_NMPG-450";
            yield return "N5CAMMill-TALNONEX";
            yield return "N5CAMWireOption-DALTELIX";
            yield return "N5CAMWire-DALTELIX";
            yield return "N5CAMMill-DALTELIX";
            yield return "N5CAD-DALTELIX";
            yield return "N5DNC-PRINOVIK";
            yield return "CAD";
            yield return "CAMMill";
            yield return "CAMLathe";
            yield return "CAMWire";
            yield return "CAMWireOption";
            yield return "DNC";
        }
    }

    static void Main(string[] args)
    {
        // Exit codes: 2 for a wrong argument count, 3 for an unknown mode, otherwise 0 for a
        // successful login and 1 for a failure.
        if (args.Length != 2)
        {
            Environment.Exit(2);
            return;
        }

        switch (args[0])
        {
            case "-s":
                Environment.Exit(TryLoginN5Standalone(args[1]));
                break;

            case "-n":
                Environment.Exit(TryLoginNetwork(args[1]));
                break;

            default:
                Environment.Exit(3);
                break;
        }
    }

    static int TryLoginNetwork(string VenderUsageStr)
    {
        try
        {
            LicensingManager.Instance.Initialize("localhost", null);
            // Materialised once, because the Where below rescans the list for every name, and a
            // lazy sequence would query the manager again on each scan.
            var rmsFeatureInfoList = EnumerateRMSFeatureInfo().ToList();
            foreach (var featureName in FeatureNameList)
            {
                foreach (var rmsFeatureInfo in rmsFeatureInfoList
                    .Where(rmsFeatureInfo => rmsFeatureInfo.FeatureName == featureName))
                {
                    if (LicensingManager.Instance.TryLogin(rmsFeatureInfo.FeatureName,
                        rmsFeatureInfo.FeatureVersion, VenderUsageStr))
                    {
                        return 0;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // Runs on success, on failure and after a swallowed exception, so every Initialize is
            // paired with a Finally.
            LicensingManager.Instance.Finally();
        }
        return 1;
    }

    static int TryLoginN5Standalone(string VenderUsageStr)
    {
        string installDirectory = GetNAZCA5InstallDirectory();
        if (String.IsNullOrEmpty(installDirectory))
        {
            return 1;
        }

        // Lazy: each file's existence is checked only as the loop reaches it.
        var existLicenseFilePathList = GetExistLicenseFilePathList(installDirectory);
        bool isLogon = false;
        foreach (string licensePath in existLicenseFilePathList)
        {
            try
            {
                // Each licence file gets its own session. Unlike network mode, every feature it
                // reports is tried, with no name filter.
                LicensingManager.Instance.Initialize("no-net", licensePath);
                foreach (var rmsFeatureInfo in EnumerateRMSFeatureInfo().ToList())
                {
                    if (LicensingManager.Instance.TryLogin(rmsFeatureInfo.FeatureName,
                        rmsFeatureInfo.FeatureVersion, VenderUsageStr))
                    {
                        isLogon = true;
                        // The finally block still runs after this return and sees isLogon set. It
                        // ends this session before UploadUsageData opens a new one on the same
                        // file.
                        return 0;
                    }

                }
            }
            catch (Exception)
            {
            }
            finally
            {
                LicensingManager.Instance.Finally();
                if (isLogon)
                {
                    // Runs only after a success, and only for the file that gave the login; any
                    // failure in it is swallowed inside the method.
                    UploadUsageData(licensePath);
                }

            }
        }
        return 1;
    }

    private static void UploadUsageData(string licensePath)
    {
        try
        {
            string licenseDir = System.IO.Path.GetDirectoryName(licensePath);

            var exeDir = System.AppDomain.CurrentDomain.BaseDirectory;

            string file_9_7 = System.IO.Path.Combine(licenseDir, scpFileName_9_7);
            if (System.IO.File.Exists(file_9_7))

            {
                var dest_9_7 = System.IO.Path.Combine(exeDir, scpFileName_9_7);
                // Overwrites any copy already in the executable's directory.
                System.IO.File.Copy(file_9_7, dest_9_7, true);
            }

            string file_10_2 = System.IO.Path.Combine(licenseDir, scpFileName_10_2);
            if (System.IO.File.Exists(file_10_2))
            {
                var dest_10_2 = System.IO.Path.Combine(exeDir, scpFileName_10_2);
                System.IO.File.Copy(file_10_2, dest_10_2, true);
            }

            // Opens a session on the licence file, holds it for three seconds, then closes it.
            // Exceptions from the copies or the session are swallowed, so the caller's exit code
            // is 0 either way.
            LicensingManager.Instance.Initialize("no-net", licensePath);
            System.Threading.Thread.Sleep(3000);
            LicensingManager.Instance.Finally();

        }
        catch
        {
            //何もしない
        }
    }
    static IEnumerable<string> GetExistLicenseFilePathList(string installDirectory)
    {
        foreach (var licenseFilePath in LicenseFilePathList)
        {
            string path = System.IO.Path.Combine(installDirectory, licenseFilePath);
            if (System.IO.File.Exists(path))
            {
                yield return path;
            }
        }
    }

    static IEnumerable<FeatureInfo> EnumerateRMSFeatureInfo()
    {
        // Enumeration is lazy, so each query, and any exception it raises, happens only when the
        // caller iterates, inside the caller's try.
        int index = 0;
        while (true)
        {
            FeatureInfo rmsFeatureInfo;
            try
            {
                rmsFeatureInfo = LicensingManager.Instance.GetFeatureInfo(index);
            }
            catch (LicensingException exception)
            {
                // This status ends the sequence normally; any other licensing error propagates to
                // the caller.
                if (exception.Status == 210010 /*FenrotiaKeyRmsRspNoMoreInfo*/)
                {
                    break;
                }
                else
                {
                    throw exception;
                }
            }

            yield return rmsFeatureInfo;
            ++index;
        }
    }
    /// <summary>
    /// NAZCA5のインストールディレクトリ取得
    /// </summary>
    static string GetNAZCA5InstallDirectory()
    {
        try
        {
            string installDirectory = string.Empty;
            const string subKey = @"Software\Alrovio Solution Inc.\NAZCA5";
            using (var regKey = OpenRegistryKey(RegistryHive.LocalMachine, subKey, false))
            {
                // If the key is missing in every view, regKey is null and the call throws. The
                // general catch then returns null, which the caller treats like an empty string.
                installDirectory = (string)regKey.GetValue("InstallDir", string.Empty);
            }
            return installDirectory;
        }
        catch (System.IO.DirectoryNotFoundException)
        {
            return string.Empty;
        }
        catch (Exception)
        {
            return null;
        }
    }

    static RegistryKey OpenRegistryKey(RegistryHive registryHive, string name, bool writable)
    {
        RegistryView[] registryViews;
        // On a 64-bit OS the 64-bit view is tried first, then the 32-bit view, so a key found in
        // both is read from the 64-bit side.
        if (Environment.Is64BitOperatingSystem)
        {
            registryViews = new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 };
        }
        else
        {
            registryViews = new RegistryView[] { RegistryView.Registry64 };
        }

        foreach (var registryView in registryViews)
        {
            // Returns the first view that has the key, and null if none has it. The caller owns
            // the returned key and must dispose it.
            var key = RegistryKey.OpenBaseKey(registryHive, registryView).OpenSubKey(name, writable);
            if (key != null)
            {
                return key;
            }
        }

        return null;

    }
    }
}
