/*
 * Applies version-specific patches to two installed tools and then runs an embedded updater, in
 * that fixed order from Main. Each of the three steps returns true or false, and Main combines
 * them into one final message. For each tool, the install path comes from the InstallDir registry
 * value and the product version of its executable. The version selects an embedded zip, which is
 * written to a temp work directory, extracted, and copied over the install folder. After a
 * successful patch, three embedded files are written to the same work directory and a helper
 * executable is run. Every helper uses the same work directory path and deletes it when done, so
 * the steps must not run concurrently.
 */
namespace LicenseToolPatch
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;

    /// <summary>
    /// Holds only static members; _isDebug is the only mutable shared state and is set once at
    /// startup.
    /// </summary>
    class Program
    {
        /// <summary>
        /// デバッグモード
        /// </summary>
        private static bool _isDebug = false;

        /// <summary>
        /// ライセンスタイプ
        /// </summary>
        enum LicenseType
        {
            /// <summary>
            /// スタンドアロン
            /// </summary>
            Standalone = 0,

            /// <summary>
            /// ネットワーク
            /// </summary>
            Network
        }

        /// <summary>
        /// RMSバージョン情報
        /// </summary>
        enum RMSVersion
        {
            /// <summary>
            /// (Ver.9.7)
            /// </summary>
            RMS_9_7 = 0,

            /// <summary>
            /// (Ver.10.2)
            /// </summary>
            RMS_10_2
        }

        /// <summary>
        /// メイン処理
        /// </summary>
        /// <param name="args">実行引数</param>
        static void Main(string[] args)
        {
            // デバッグ指定判定
            if (args.Length == 1 && args[0].Equals("-debug"))
            {
                // Debug output is enabled only when there is exactly one argument equal to
                // "-debug" (case-sensitive). "-debug x" or "-DEBUG" leaves it off. In the shown
                // code, the flag only controls whether the helper's exit code is printed.
                _isDebug = true;
            }

            // LicenseSettingToolへの修正パッチの適用
            bool resultApplySettingTool = ApplySettingToolPatch();
            // Blank lines separate the console output of each step.
            Console.WriteLine();

            // LicenseManagerToolへの修正パッチ適用。
            bool resultApplyManagerTool = ApplyManagerToolPatch();
            Console.WriteLine();

            // YPSAddressの更新。
            bool resultUpdateYPSAddress = UpdateYPSAddress();
            Console.WriteLine();

            // A skipped step (tool not installed or already newer) returns true, so it counts as
            // success here.
            if (resultApplySettingTool && resultApplyManagerTool && resultUpdateYPSAddress)
            {
                Console.WriteLine(string.Format("修正パッチの適用が正常に終了しました。\nEnterキーで終了します。"));
            }
            else
            {
                Console.WriteLine(string.Format("修正パッチの適用に失敗しました。\nEnterキーで終了します。"));
            }

            // Keeps the console window open until a key is pressed.
            Console.ReadKey();
        }

        /// <summary>
        /// デバッグメッセージの出力
        /// </summary>
        /// <param name="msg">出力メッセージ</param>
        private static void WriteDebugMessage(string msg)
        {
            // Messages are silently dropped unless -debug was given.
            if (_isDebug)
            {
                Console.WriteLine(msg);
            }
        }

        /// <summary>
        /// LicenseSettingToolへの修正パッチの適用
        /// </summary>
        /// <returns>処理結果(true:正常終了、false:異常終了)</returns>
        private static bool ApplySettingToolPatch()
        {
            Console.WriteLine(string.Format("LicenseSettingToolへの修正パッチの適用を開始します."));

            // インストール先ディレクトリの取得。(レジストリ)
            Console.WriteLine(string.Format("LicenseSettingToolのインストール情報の確認"));
            // GetInstallDirectory has three outcomes: null means an unexpected error and fails the
            // step; an empty string means the key or value is absent and the tool is treated as
            // not installed; anything else is the install path.
            string installDirectory = GetInstallDirectory(@"Software\Alrovio Solution Inc.\License Setting Tool");
            if (installDirectory == null)
            {
                return false;
            }
            else if (string.IsNullOrEmpty(installDirectory))
            {
                Console.WriteLine(string.Format("インストールされていません.\n修正パッチの適用をスキップします."));
                return true;
            }
            else
            {
                Console.WriteLine(string.Format("InstallDirectory : {0}", installDirectory));
            }

            // インストール済みの対象ツールのバージョンを確認し、リソースのバージョンがそれ以下の場合は修正パッチを適用する。
            try
            {
                // LicenseSettingToolのバージョン情報を取得。
                Console.WriteLine(string.Format("LicenseSettingToolのバージョンを確認"));
                // GetVersionInfo throws when the executable is missing under
                // install\LicenseSettingTool. The catch below turns that into a false result.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(installDirectory, "LicenseSettingTool", "LicenseSettingTool.exe"));
                Console.WriteLine(string.Format("ProductVersion   : {0}", fileVersionInfo.ProductVersion));

                // A major part of 0 also covers a file with no version resource, since all its
                // parts then read as 0.
                if (fileVersionInfo.ProductMajorPart == 0)
                {
                    // 想定されているバージョンの範囲に合致しない。
                    Console.WriteLine(string.Format("LicenseSettingToolは想定外のバージョンです."));
                    return false;
                }
                else if (fileVersionInfo.ProductMajorPart > 1)
                {
                    // 上位バージョンがインストールされている。
                    Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                    return true;
                }
                else
                {
                    // 修正パッチの適用。
                    switch (fileVersionInfo.ProductMinorPart)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            // 旧バージョンへ適用。(Ver.1.3.0.1)
                            Console.WriteLine(string.Format("LicenseSettingToolへ修正パッチ(Ver. 1.3.0.1)を適用します."));
                            if (ApplyPatch(installDirectory, "Setting_V1_3_0_1", "LicenseSettingTool"))
                            {
                                // The helper's exit code is discarded, so a failed helper run does
                                // not change the patch result.
                                TryCreateUsageData(LicenseType.Standalone, RMSVersion.RMS_9_7);
                                return true;
                            }
                            // Leaving the switch after a failed ApplyPatch reaches the final
                            // return false.
                            break;

                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            // 旧バージョンへ適用。(Ver.1.7.0.1)
                            Console.WriteLine(string.Format("LicenseSettingToolへ修正パッチ(Ver. 1.7.0.1)を適用します."));
                            if (ApplyPatch(installDirectory, "Setting_V1_7_0_1", "LicenseSettingTool"))
                            {
                                TryCreateUsageData(LicenseType.Standalone, RMSVersion.RMS_9_7);
                                return true;
                            }
                            break;

                        case 9:
                        case 10:
                            if (fileVersionInfo.ProductBuildPart < 2)
                            {
                                // 旧バージョンへ適用。(Ver.1.10.1.0)
                                Console.WriteLine(string.Format("LicenseSettingToolへ修正パッチ(Ver. 1.10.1.0)を適用します."));
                                // Only this branch passes RMS_10_2, so only here does the helper
                                // get the 10.2 library.
                                if (ApplyPatch(installDirectory, "Setting_V1_10_1_0", "LicenseSettingTool"))
                                {
                                    TryCreateUsageData(LicenseType.Standalone, RMSVersion.RMS_10_2);
                                    return true;
                                }
                            }
                            else
                            {
                                // 上位バージョンがインストールされている。
                                Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                                return true;
                            }
                            // Reached only when ApplyPatch failed, because the other branch
                            // returns.
                            break;

                        // Minor 8 has no matching patch and ends in failure.
                        case 8:
                            // 想定されているバージョンの範囲に合致しない。
                            Console.WriteLine(string.Format("LicenseSettingToolは想定外のバージョンです."));
                            break;

                        // Any minor of 11 or more is treated as a newer release and skipped as
                        // success.
                        default:
                            // 上位バージョンがインストールされている。
                            Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                            return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format("想定外のエラーが発生しました."));
                Console.WriteLine(string.Format("{0}", exception));
            }
            // Reached after a failed patch, after minor 8, or after any exception.
            return false;
        }

        /// <summary>
        /// LicenseManagerToolへの修正パッチ適用
        /// </summary>
        /// <returns>処理結果(true:正常終了、false:異常終了)</returns>
        private static bool ApplyManagerToolPatch()
        {
            Console.WriteLine(string.Format("LicenseManagerToolへの修正パッチの適用を開始します."));

            // インストール先ディレクトリの取得。(レジストリ)
            Console.WriteLine(string.Format("LicenseManagerToolのインストール情報の確認"));
            // Same flow as the setting tool, but the minor ranges are shifted by one and the
            // helper gets the Network type, so it runs with "-n".
            string installDirectory = GetInstallDirectory(@"Software\Alrovio Solution Inc.\NAZCA5 License Server");
            if (installDirectory == null)
            {
                return false;
            }
            else if (string.IsNullOrEmpty(installDirectory))
            {
                Console.WriteLine(string.Format("インストールされていません.\n修正パッチの適用をスキップします."));
                return true;
            }
            else
            {
                Console.WriteLine(string.Format("InstallDirectory : {0}", installDirectory));
            }

            // インストール済みの対象ツールのバージョンを確認し、リソースのバージョンがそれ以下の場合は修正パッチを適用する。
            try
            {
                // LicenseManagerToolのバージョン情報を取得。
                Console.WriteLine(string.Format("LicenseManagerToolのバージョンを確認"));
                // The executable is looked up under install\LicenseManagerTool. A missing file
                // throws and ends in false.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(installDirectory, "LicenseManagerTool", "LicenseManagerTool.exe"));
                Console.WriteLine(string.Format("ProductVersion   : {0}", fileVersionInfo.ProductVersion));

                // A file without a version resource reads as major 0 and is rejected here.
                if (fileVersionInfo.ProductMajorPart == 0)
                {
                    // 想定されているバージョンの範囲に合致しない。
                    Console.WriteLine(string.Format("LicenseManagerToolは想定外のバージョンです."));
                    return false;
                }
                else if (fileVersionInfo.ProductMajorPart > 1)
                {
                    // 上位バージョンがインストールされている。
                    Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                    return true;
                }
                else
                {
                    // 修正パッチの適用。
                    switch (fileVersionInfo.ProductMinorPart)
                    {
                        case 0:
                        case 1:
                        case 2:
                            // 旧バージョンへ適用。(Ver.1.2.0.1)
                            Console.WriteLine(string.Format("LicenseManagerToolへ修正パッチ(Ver. 1.2.0.1)を適用します."));
                            if (ApplyPatch(installDirectory, "Manager_V1_2_0_1", "LicenseManagerTool"))
                            {
                                TryCreateUsageData(LicenseType.Network, RMSVersion.RMS_9_7);
                                return true;
                            }
                            break;

                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            // 旧バージョンへ適用。(Ver.1.6.0.1)
                            Console.WriteLine(string.Format("LicenseManagerToolへ修正パッチ(Ver. 1.6.0.1)を適用します."));
                            if (ApplyPatch(installDirectory, "Manager_V1_6_0_1", "LicenseManagerTool"))
                            {
                                TryCreateUsageData(LicenseType.Network, RMSVersion.RMS_9_7);
                                return true;
                            }
                            break;

                        case 8:
                        case 9:
                            if (fileVersionInfo.ProductBuildPart < 2)
                            {
                                // 旧バージョンへ適用。(Ver.1.9.1.0)
                                Console.WriteLine(string.Format("LicenseManagerToolへ修正パッチ(Ver. 1.9.1.0)を適用します."));
                                if (ApplyPatch(installDirectory, "Manager_V1_9_1_0", "LicenseManagerTool"))
                                {
                                    TryCreateUsageData(LicenseType.Network, RMSVersion.RMS_10_2);
                                    return true;
                                }
                            }
                            else
                            {
                                // 上位バージョンがインストールされている。
                                Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                                return true;
                            }
                            break;

                        // Minor 7 has no matching patch, so the step fails.
                        case 7:
                            // 想定されているバージョンの範囲に合致しない。
                            Console.WriteLine(string.Format("LicenseManagerToolは想定外のバージョンです."));
                            break;

                        // Minor 10 or higher is skipped as already newer.
                        default:
                            // 上位バージョンがインストールされている。
                            Console.WriteLine(string.Format("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします."));
                            return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format("想定外のエラーが発生しました."));
                Console.WriteLine(string.Format("{0}", exception));
            }
            // Reached after a failed patch, after minor 7, or after an exception.
            return false;
        }

        /// <summary>
        /// YPSAddressの更新
        /// </summary>
        /// <returns>処理結果(true:正常終了、false:異常終了)</returns>
        private static bool UpdateYPSAddress()
        {
            Console.WriteLine(string.Format("YPSAddressの更新を開始します."));

            // GetEntryAssembly can return null when the code is hosted from unmanaged code, hence
            // the fallback to the executing assembly.
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            String exeFile = assembly.GetName().Name;
            // The work directory is %TEMP%\<assembly name>\, the same path ApplyPatch and
            // TryCreateUsageData use and delete.
            String workDir = Path.Combine(Path.GetTempPath(), exeFile);

            // The separator is appended only when it is missing, so the path always ends in
            // exactly one separator.
            if (!workDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                workDir += Path.DirectorySeparatorChar;
            }

            // Stays -1 when writing or starting the updater throws, so any exception is reported
            // with its cause and as a failure with exit code -1.
            int convertExitCode = -1;

            // YPSAddress更新。
            try
            {
                // ディレクトリ確認・作成。
                if (!Directory.Exists(workDir))
                {
                    // Recreated here because earlier steps delete this directory at their end.
                    Directory.CreateDirectory(workDir);
                }

                #region 更新プログラムファイル作成

                // 更新プログラムファイルのパス。
                string destinationFile = Path.Combine(workDir, @"YPSAddressConvert.exe");

                // リソースから更新プログラムファイルを取得。
                byte[] resource = (Properties.Resources.ResourceManager.GetObject("YPSAddressConvert")) as byte[];

                // ファイル作成。
                using (FileStream fileStream = new FileStream(destinationFile, FileMode.Create))
                {
                    // Throws if the resource is missing, because the cast then yields null. The
                    // catch below reports that and leaves exit code -1.
                    fileStream.Write(resource, 0, resource.Length);
                    fileStream.Flush();
                }

                #endregion

                // 更新プログラムの実行。
                string Arguments = string.Empty;

                // The updater runs with a visible window, and Run blocks until it exits. Run also
                // returns -1 when the process cannot be started, so -1 does not distinguish a
                // launch failure from the updater's own -1.
                convertExitCode = Run(
                    destinationFile,
                    Arguments, ProcessWindowStyle.Normal
                );
            }
            catch(Exception exception)
            {
                Console.WriteLine(string.Format("想定外のエラーが発生しました."));
                Console.WriteLine(string.Format("{0}", exception));
            }

            // The work directory is removed whatever the outcome. Failures to delete are ignored
            // because the return value is not checked.
            DeleteDirectory(workDir);

            // Only exit code 0 counts as success; any other code, including -1, fails the step.
            if (convertExitCode == 0)
            {
                Console.WriteLine(string.Format("YPSAddressの更新が完了しました."));
                return true;
            }
            else
            {
                Console.WriteLine(string.Format("YPSAddressの更新に失敗しました.(終了コード:{0})", convertExitCode));
                return false;
            }
        }

        /// <summary>
        /// 修正パッチの適用
        /// </summary>
        /// <param name="installDirectory">インストール先ディレクトリ</param>
        /// <param name="resourceId">修正パッチのリソースID</param>
        /// <param name="expandFolderName">解凍先ルートフォルダ</param>
        /// <returns></returns>
        private static bool ApplyPatch(string installDirectory, string resourceId, string expandFolderName)
        {
            // 一時ワークディレクトリ情報取得
            Assembly assembly = Assembly.GetEntryAssembly();
            // Same work directory derivation as in UpdateYPSAddress, giving %TEMP%\<assembly
            // name>\ with a trailing separator.
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            String exeFile = assembly.GetName().Name;
            String workDir = Path.Combine(Path.GetTempPath(), exeFile);

            if (!workDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                // The trailing separator matters for the containment check below. Without it, a
                // sibling such as %TEMP%\<name>X would also pass StartsWith.
                workDir += Path.DirectorySeparatorChar;
            }

            // ワークディレクトリへ修正パッチファイルの解凍。
            try
            {
                // ディレクトリ確認・作成。
                if (!Directory.Exists(workDir))
                {
                    // Earlier steps delete this directory, so it usually has to be created again
                    // here.
                    Directory.CreateDirectory(workDir);
                }

                // 修正パッチのファイル名(固定値:リソースID + .zip)
                string zipFileName = resourceId + ".zip";

                // 修正パッチファイルのパス
                string zipFile = Path.Combine(workDir, zipFileName);

                // リソースから修正パッチファイルを取得。
                byte[] resource = (Properties.Resources.ResourceManager.GetObject(resourceId)) as byte[];

                // ファイルの作成。
                using (FileStream fileStream = new FileStream(zipFile, FileMode.Create))
                {
                    // If the resource ID is unknown, resource is null and this throws. The catch
                    // then deletes the work directory and returns false.
                    fileStream.Write(resource, 0, resource.Length);
                    fileStream.Flush();
                }

                // 修正パッチファイルの解凍。
                using (ZipArchive zipArchive = ZipFile.OpenRead(zipFile))
                {
                    // Each entry is extracted relative to the work directory, so the zip's own
                    // folder layout is reproduced there.
                    foreach (ZipArchiveEntry entry in zipArchive.Entries)
                    {
                        // GetFullPath resolves ".." segments. For example, with workDir C:\T\App\
                        // and entry "..\x.dll", this yields C:\T\x.dll, which fails the check
                        // below and is not extracted.
                        string destinationPath = Path.GetFullPath(Path.Combine(workDir, entry.FullName));

                        if (!Directory.Exists(destinationPath))
                        {
                            // The entry's parent folders must exist before ExtractToFile can write
                            // the file.
                            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        }

                        // 処理対象フォルダ以下のパスであるか確認する。（.zipスリップ対策）
                        if (destinationPath.StartsWith(workDir, StringComparison.Ordinal))
                        {
                            // ExtractToFile is called without overwrite, so an entry whose target
                            // file already exists throws IOException and the whole patch fails.
                            entry.ExtractToFile(destinationPath);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The install folder is still untouched at this point, because copying has not
                // started.
                DeleteDirectory(workDir);
                Console.WriteLine(string.Format("修正パッチの作成に失敗しました."));
                Console.WriteLine(string.Format("{0}", exception));
                return false;
            }

            // 一時ワークディレクトリからインストールディレクトリへの修正パッチファイルのコピー。
            try
            {
                // 解凍先ルートフォルダの絶対パス。
                string rootDirectory = null;

                // 解凍先ルートフォルダを探す。
                var diWork = new DirectoryInfo(workDir);
                // Exactly one top-level folder is expected in the work directory after extraction.
                // The zip file itself sits beside it as a file and is ignored.
                if (diWork.Exists)
                {
                    var directories = diWork.GetDirectories();
                    // With zero or several top-level folders, rootDirectory stays null, and the
                    // check below throws DirectoryNotFoundException, reported as a copy failure.
                    if (directories.Length == 1)
                    {
                        rootDirectory = directories[0].FullName;
                    }
                }

                if (string.IsNullOrEmpty(rootDirectory))
                {
                    throw new DirectoryNotFoundException();
                }

                // コピー元ディレクトリ
                string sourceDirectory = Path.Combine(rootDirectory, expandFolderName);

                // コピー先ディレクトリ。
                string destinationDirectory = Path.Combine(installDirectory, expandFolderName);

                // コピー。
                CopyDirectory(sourceDirectory, destinationDirectory, true);

                // Example: root C:\T\App\P\ and folder LicenseSettingTool copy
                // C:\T\App\P\LicenseSettingTool into <install>\LicenseSettingTool, overwriting
                // files with the same name.
                Console.WriteLine(string.Format("修正パッチをコピーしました."));
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format("修正パッチのコピーに失敗しました."));
                Console.WriteLine(string.Format("{0}", exception));
                // The finally block still runs after this return, so the work directory is deleted
                // on both success and failure.
                return false;
            }
            finally
            {
                // 一時ワークディレクトリの削除。
                DeleteDirectory(workDir);
            }

            // Reached only after the copy completed without an exception.
            return true;
        }

        /// <summary>
        /// ログイン実行
        /// </summary>
        /// <param name="licenseType">ライセンスタイプ</param>
        /// <param name="rmsVersion">RMSバージョン情報</param>
        /// <returns></returns>
        private static int TryCreateUsageData(LicenseType licenseType, RMSVersion rmsVersion)
        {
            // Stays -1 if any step throws, because the catch below swallows exceptions without
            // reporting them.
            int exitCode = -1;

            // 一時ワークディレクトリ情報取得
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            String exeFile = assembly.GetName().Name;
            String workDir = Path.Combine(Path.GetTempPath(), exeFile);

            if (!workDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                workDir += Path.DirectorySeparatorChar;
            }

            try
            {
                // ディレクトリ確認・作成。
                if (!Directory.Exists(workDir))
                {
                    Directory.CreateDirectory(workDir);
                }

                // Index 2 defaults to the 10.2 library and is swapped for the 9.7 one below.
                // Indexes 0 and 1 are the same for both versions.
                string[] resourceIds = new string[] {
                    "LeaveLoginHistoryApp",
                    "SentinelLicensing",
                    "v10_2_lsapiw32"
                };

                // Both library versions are written under the same name, lsapiw32.dll, next to the
                // helper executable.
                if (rmsVersion == RMSVersion.RMS_9_7)
                {
                    resourceIds[2] = "v9_7_lsapiw32";
                }

                // Each files[i] is the output name for resourceIds[i], so the two arrays must stay
                // in the same order.
                string[] files = new string[] {
                    "LeaveLoginHistoryApp.exe",
                    "SentinelLicensing.dll",
                    "lsapiw32.dll"
                };

                // The count of 3 matches the length of both arrays. A missing resource makes
                // resource null, which throws and leaves exitCode at -1.
                for (int i = 0; i < 3; ++i)
                {
                    string destinationFile = Path.Combine(workDir, files[i]);

                    // リソースから使い方データファイルを取得。
                    byte[] resource = (Properties.Resources.ResourceManager.GetObject(resourceIds[i])) as byte[];

                    // ファイル作成。
                    using (FileStream fileStream = new FileStream(destinationFile, FileMode.Create))
                    {
                        // FileMode.Create truncates any file left from an earlier run.
                        fileStream.Write(resource, 0, resource.Length);
                        fileStream.Flush();
                    }
                }

                // 使い方データの作成。(LeaveLoginHistoryApp.exe)
                string leaveLoginHistoryAppFile = Path.Combine(workDir, files[0]);

                // Standalone maps to "-s" and Network to "-n". For example, a manager patch runs
                // the helper with "-n Patch_001".
                string argument1 = (licenseType == LicenseType.Standalone) ? "-s" : "-n";

                string argument2 = "Patch_001";

                string Arguments = argument1 + " " + argument2;

                // The helper runs hidden and Run waits for it to exit. The exit code is returned
                // to callers, who ignore it.
                exitCode = Run(
                    leaveLoginHistoryAppFile,
                    Arguments, ProcessWindowStyle.Hidden
                );
            }
            catch (Exception exception)
            { }

            // 一時ワークディレクトリの削除。
            DeleteDirectory(workDir);

            // The helper's exit code is only visible when -debug was given.
            WriteDebugMessage(string.Format("ログイン実行結果:{0}", exitCode));

            return exitCode;
        }

        /// <summary>
        /// インストール先ディレクトリの取得
        /// </summary>
        /// <param name="productKeyName">対象ツールのレジストリキーサブ名</param>
        /// <returns>インストール先ディレクトリの絶対パス</returns>
        private static string GetInstallDirectory(string productKeyName)
        {
            // If the key exists in neither registry view, OpenRegistryKey returns null and
            // GetValue throws NullReferenceException. That exception is mapped to the empty "not
            // installed" result.
            try
            {
                string installDirectory = string.Empty;

                using (RegistryKey registryKey = OpenRegistryKey(RegistryHive.LocalMachine, productKeyName, false))
                {
                    // A missing InstallDir value yields the empty default. A value that is not a
                    // string throws InvalidCastException, which falls to the general catch and
                    // returns null.
                    installDirectory = (string)registryKey.GetValue(@"InstallDir", string.Empty);
                }

                return installDirectory;
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                // 空文字列返却(対象ツールがインストールされていないことを示す)。
                return string.Empty;
            }
            catch (NullReferenceException nullReferenceException)
            {
                // 空文字列返却(対象ツールがインストールされていないことを示す)。
                return string.Empty;
            }
            catch (Exception exception)
            {
                Console.WriteLine(string.Format("想定外のエラーが発生しました."));
                Console.WriteLine(string.Format("{0}", exception));
            }
            // Null is reached only through the general catch and tells the caller to fail rather
            // than skip.
            return null;
        }

        /// <summary>
        /// レジストリキーの取得
        /// </summary>
        /// <param name="registryHive">HKEY</param>
        /// <param name="name">サブキー名</param>
        /// <param name="writable">書き込み可否(true:書き込み可能、false:書き込み不可)</param>
        /// <returns>レジストリキー</returns>
        private static RegistryKey OpenRegistryKey(RegistryHive registryHive, string name, bool writable)
        {
            // On a 64-bit OS the 64-bit view is tried first, then the 32-bit view, so keys written
            // by 32-bit installers are also found. On a 32-bit OS, asking for Registry64 gives the
            // 32-bit view.
            var registryViews = Environment.Is64BitOperatingSystem ?
                new[] { RegistryView.Registry64, RegistryView.Registry32 } : new[] { RegistryView.Registry64 };

            foreach (var registryView in registryViews)
            {
                // Only the base key is disposed here. The returned subkey stays open and is owned
                // by the caller, whose using block disposes it.
                using (var baseKey = RegistryKey.OpenBaseKey(registryHive, registryView))
                {
                    var key = baseKey.OpenSubKey(name, writable);
                    // The first view containing the key wins, so a key present in both views is
                    // read from the 64-bit view.
                    if (key != null) return key;
                }
            }
            // Null means the key is absent in every view tried.
            return null;
        }

        /// <summary>
        /// プロセスの実行
        /// </summary>
        /// <param name="fileName">実行ファイルパス</param>
        /// <param name="arguments">実行引数</param>
        /// <param name="windowStyle">実行時のプロセスウィンドウの状態</param>
        /// <param name="workingDirectory">実行時のワークディレクトリ</param>
        /// <returns></returns>
        private static int Run(string fileName, string arguments, ProcessWindowStyle windowStyle = ProcessWindowStyle.Hidden, string workingDirectory = null)
        {
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = arguments,
                };

                // The caller picks the window style: Normal for the updater and Hidden, the
                // default, for the helper.
                psi.WindowStyle = windowStyle;

                // When no working directory is given, the process inherits this program's current
                // directory. Neither caller passes one.
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    psi.WorkingDirectory = workingDirectory;
                }

                // Process.Start can return null when no new process is started; the null
                // dereference below is then caught and gives -1.
                using (Process process = Process.Start(psi))
                {
                    // Blocks with no timeout, so a helper that never exits stalls the whole
                    // program.
                    process.WaitForExit();

                    return process.ExitCode;
                }
            }
            catch
            {
                // Any failure, such as a missing file or denied start, is reported as -1, the same
                // value callers use for "not run".
                return -1;
            }
        }

        /// <summary>
        /// ディレクトリのコピー
        /// </summary>
        /// <param name="sourceDir">コピー元ディレクトリ</param>
        /// <param name="destinationDir">コピー先ディレクトリ</param>
        /// <param name="overwrite">上書き(true:上書き、false:ファイルを変更しない)</param>
        /// <returns>処理結果(true:成功 false:失敗)</returns>
        private static bool CopyDirectory(string sourceDir, string destinationDir, bool overwrite)
        {
            // A missing source returns false without throwing, and no destination folder is
            // created.
            var info = new DirectoryInfo(sourceDir);
            if (!info.Exists)
            {
                return false;
            }

            // Subfolders are listed before any copying, so they are taken from the source as it
            // was at entry.
            DirectoryInfo[] dirs = info.GetDirectories();
            if (!Directory.Exists(destinationDir))
            {
                // CreateDirectory also creates any missing parent folders of the destination.
                Directory.CreateDirectory(destinationDir);
            }

            foreach (FileInfo fileInfo in info.GetFiles())
            {
                string tempPath = Path.Combine(destinationDir, fileInfo.Name);

                // With overwrite true, every file is copied. With false, files already at the
                // destination are left as they are.
                if (overwrite || !File.Exists(tempPath))
                {
                    fileInfo.CopyTo(tempPath, overwrite);
                }
            }

            // Recurses depth-first into each subfolder. The nested return values are not checked.
            foreach (DirectoryInfo dirInfo in dirs)
            {
                string tempPath = Path.Combine(destinationDir, dirInfo.Name);
                CopyDirectory(dirInfo.FullName, tempPath, overwrite);
            }

            // True only means the top-level source existed; individual copy failures surface as
            // exceptions instead.
            return true;
        }

        /// <summary>
        /// ディレクトリの削除
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        private static bool DeleteDirectory(string directoryPath)
        {
            try
            {
                // Recursive delete removes all files and subfolders. A missing directory or a
                // locked file throws and gives false, and every caller ignores the result.
                Directory.Delete(directoryPath, true);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
