using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// Each step run through the built LicenseToolPatch.exe under Mono, on install folders
    /// holding executables of the given versions built here and on the registry values naming them.
    /// The tests of this class share the two registry keys, so they run one after another.
    /// </summary>
    public class LicenseToolPatchTests : IDisposable
    {
        private const string SettingToolKey = @"Software\Alrovio Solution Inc.\License Setting Tool";

        private const string ManagerToolKey = @"Software\Alrovio Solution Inc.\NAZCA5 License Server";

        private readonly string _root = Path.Combine(Path.GetTempPath(), "LicenseToolPatchTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(SettingToolKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(ManagerToolKey, false);
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Installs <paramref name="tool"/>.exe of the given version and points the registry value at it.
        /// </summary>
        /// <returns>The tool's folder under the install folder.</returns>
        private string Install(string key, string tool, string version)
        {
            var installDir = Path.Combine(_root, tool);
            var toolDir = Path.Combine(installDir, tool);
            Directory.CreateDirectory(toolDir);
            using (var provider = new CSharpCodeProvider())
            {
                var parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(toolDir, tool + ".exe") };
                var source = "[assembly: System.Reflection.AssemblyVersion(\"" + version + "\")] class P { static void Main() { } }";
                Assert.Empty(provider.CompileAssemblyFromSource(parameters, source).Errors);
            }
            using (var registryKey = Registry.LocalMachine.CreateSubKey(key))
            {
                registryKey.SetValue("InstallDir", installDir);
            }
            return toolDir;
        }

        private static string ProductVersion(string toolDir, string tool)
        {
            return FileVersionInfo.GetVersionInfo(Path.Combine(toolDir, tool + ".exe")).ProductVersion;
        }

        /// <summary>
        /// Runs the patch tool with its own temp folder, presses Enter at its final prompt and returns its output.
        /// </summary>
        private string Run(params string[] args)
        {
            var tempDir = Path.Combine(_root, "temp");
            Directory.CreateDirectory(tempDir);
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenseToolPatch.exe") + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["TMPDIR"] = tempDir;
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (var process = Process.Start(info))
            {
                process.StandardInput.WriteLine();
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                // Nothing it starts (LeaveLoginHistoryApp included) may end in an unhandled exception.
                Assert.Equal("", process.StandardError.ReadToEnd());
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void OldVersions_ArePatchedWithTheBuiltTools_AndTheRunSucceeds()
        {
            var settingDir = Install(SettingToolKey, "LicenseSettingTool", "1.3.0.0");
            var managerDir = Install(ManagerToolKey, "LicenseManagerTool", "1.8.1.0");

            var output = Run();

            Assert.Contains("LicenseSettingToolへ修正パッチ(Ver. 1.3.0.1)を適用します.", output);
            Assert.Contains("LicenseManagerToolへ修正パッチ(Ver. 1.9.1.0)を適用します.", output);
            Assert.Contains("YPSAddressの更新が完了しました.", output);
            Assert.EndsWith("修正パッチの適用が正常に終了しました。\nEnterキーで終了します。\n", output);
            Assert.DoesNotContain("ログイン実行結果", output);
            // The exes are replaced by this build's, and the files beside them come along.
            Assert.NotEqual("1.3.0.0", ProductVersion(settingDir, "LicenseSettingTool"));
            Assert.NotEqual("1.8.1.0", ProductVersion(managerDir, "LicenseManagerTool"));
            Assert.True(File.Exists(Path.Combine(settingDir, "LicenseSettingTool.exe.config")));
            Assert.True(File.Exists(Path.Combine(managerDir, "LicenseManagerTool.exe.config")));
        }

        [Fact]
        public void NewerAndMissingTools_AreSkipped()
        {
            var settingDir = Install(SettingToolKey, "LicenseSettingTool", "2.0.0.0");
            Registry.LocalMachine.DeleteSubKeyTree(ManagerToolKey, false);

            var output = Run();

            Assert.Contains("上位バージョンが既にインストールされています.\n修正パッチの適用をスキップします.", output);
            Assert.Contains("インストールされていません.\n修正パッチの適用をスキップします.", output);
            Assert.EndsWith("修正パッチの適用が正常に終了しました。\nEnterキーで終了します。\n", output);
            Assert.Equal("2.0.0.0", ProductVersion(settingDir, "LicenseSettingTool"));
            Assert.Single(Directory.GetFiles(settingDir));
        }

        [Fact]
        public void SettingToolVersion1_8_HasNoPatch_AndFails()
        {
            var settingDir = Install(SettingToolKey, "LicenseSettingTool", "1.8.0.0");

            var output = Run();

            Assert.Contains("LicenseSettingToolは想定外のバージョンです.", output);
            Assert.DoesNotContain("修正パッチ(Ver.", output);
            Assert.EndsWith("修正パッチの適用に失敗しました。\nEnterキーで終了します。\n", output);
            Assert.Equal("1.8.0.0", ProductVersion(settingDir, "LicenseSettingTool"));
        }

        [Fact]
        public void Debug_PrintsTheExitCodeOfEachUsageRecord()
        {
            Install(SettingToolKey, "LicenseSettingTool", "1.10.1.0");
            Install(ManagerToolKey, "LicenseManagerTool", "1.6.0.0");

            var output = Run("-debug");

            Assert.Contains("LicenseSettingToolへ修正パッチ(Ver. 1.10.1.0)を適用します.", output);
            Assert.Contains("LicenseManagerToolへ修正パッチ(Ver. 1.6.0.1)を適用します.", output);
            // LeaveLoginHistoryApp ran (-s, then -n) beside the shipped runtime and got no licence from it.
            Assert.Equal(2, output.Split(new[] { "ログイン実行結果:1\n" }, StringSplitOptions.None).Length - 1);
        }
    }
}
