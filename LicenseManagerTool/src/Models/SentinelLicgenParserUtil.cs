/*
 * Reads a license file one line at a time and yields a LicenseStateInfo for each line that parses
 * as a license. Any line whose parse throws is skipped silently. Because the method is an
 * iterator, the file opens only when enumeration starts and closes when enumeration finishes or
 * the enumerator is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using telsalia.licgen.xml;
using NAZCA5.License.Models;
using fenrotia.licgen;

namespace LicenseManagerTool.Models
{
    internal class SentinelLicgenParserUtil
    {
        /// <summary>
        /// 指定ライセンスファイルを読み取って、ライセンス文字列と、解析結果の一覧を返す列挙子を返します。
        /// </summary>
        /// <param name="path">ライセンスファイルのパス。</param>
        /// <returns>ライセンス文字列と、解析結果の一覧を返す列挙子。</returns>
        public static IEnumerable<LicenseStateInfo> EnumerateLicenseStateInfoFromFile(string path)
        {
            var context = new LicgenContext();
            using (var reader = new StreamReader(path))
            {
                // The property pattern matches only non-null strings, so the loop ends when
                // ReadLine returns null at end of file.
                while (reader.ReadLine() is { } line)
                {
                    License license;
                    try
                    {
                        license = License.Parse(context.Parse(line));
                    }
                    catch
                    {
                        continue;
                    }

                    // The TryParse result is ignored. When the vendor info is not a date,
                    // maintenanceTerm stays default(DateTime), which equals DateTime.MinValue.
                    DateTime.TryParse(license.Feature.VendorInfo, out var maintenanceTerm);
                    yield return new LicenseStateInfo(license) { LicenseString = line, MaintenanceTerm = maintenanceTerm };
                }
            }
        }

    }
}
