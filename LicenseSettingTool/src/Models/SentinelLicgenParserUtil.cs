/*
 * Reads a license text file line by line and lazily yields a LicenseStateInfo for each line the
 * licgen parser accepts, keeping the original line so DeployStandaloneLicense can write it back
 * unchanged.
 */
#nullable enable

using telsalia.licgen.xml;
using gs.util;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using fenrotia.licgen;
using System;
using System.Collections.Generic;
using System.IO;

namespace LicenseSettingTool.Models
{
    public class SentinelLicgenParserUtil
    {
        /// <summary>
        /// ファイルからライセンス情報のリストを読み込む
        /// </summary>
        /// <param name="path">パス</param>
        public static IEnumerable<LicenseStateInfo> EnumerateLicenseStateInfoFromFile(string path)
        {
            var licgenContext = new LicgenContext();

            using var reader = new StreamReader(path);
            string? line;
            while ((line = reader.ReadLine()) != null)
            {
                License license;
                try
                {
                    // A line that fails either parse step is skipped without stopping the rest of
                    // the file.
                    license = License.Parse(licgenContext.Parse(line));
                }
                catch
                {
                    continue;
                }

                DateTime dateTime;
                // VendorInfo is read as a date for the maintenance term; when it is not a valid
                // date, TryParse leaves DateTime.MinValue.
                DateTime.TryParse(license.Feature.VendorInfo, out dateTime);
                yield return new LicenseStateInfo(license)
                {
                    LicenseString = line,
                    MaintenanceTerm = dateTime,
                };
            }
        }
    }
}
