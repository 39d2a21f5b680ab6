/*
 * Runs the built LeaveLoginHistoryApp.exe under Mono as a child process and checks its exit code.
 * Exit code 1 is expected in standalone and network modes when no licence is obtained. Exit code 2
 * is expected with no arguments and 3 with an unknown option. The standalone test points the
 * registry's InstallDir at a temporary install tree and removes both afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// Each job run through the built LeaveLoginHistoryApp.exe under Mono, against the
    /// licensing-runtime stand-in, which holds no licence.
    /// </summary>
    public class LeaveLoginHistoryAppTests
    {
        /// <summary>
        /// The HKLM subkey whose InstallDir value the tests set.
        /// </summary>
        private const string NAZCA5Key = @"Software\Alrovio Solution Inc.\NAZCA5";

        private static string ExeDirectory => AppDomain.CurrentDomain.BaseDirectory;

        private static int Run(params string[] args)
        {
            // Arguments are joined with single spaces and not quoted, so each must be free of
            // spaces.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDirectory, "LeaveLoginHistoryApp.exe") + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
            };
            // MONO_IOMAP=all makes Mono match paths case-insensitively and accept backslashes as
            // separators.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                // After 60 seconds the assertion fails instead of waiting for an exit code.
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void Standalone_LicenceFilesOfAManagerHoldingNothing_ExitsOneAndUploadsNothing()
        {
            var installDir = Path.Combine(Path.GetTempPath(), "LeaveLoginHistoryAppTests_" + Guid.NewGuid().ToString("N"));
            foreach (var product in new[] { "Cad", "SimWire" })
            {
                Directory.CreateDirectory(Path.Combine(installDir, product));
                // Each product folder gets an lservrc licence file.
                File.WriteAllText(Path.Combine(installDir, product, "lservrc"), "licence string\n");
            }
            // The SCP file lies only in the Cad folder.
            File.WriteAllText(Path.Combine(installDir, "Cad", "sntlcloudp_configuration_godosolution.xml"), "<scp />");
            var copied = Path.Combine(ExeDirectory, "sntlcloudp_configuration_godosolution.xml");
            // Any copy left beside the exe is removed, so the later check sees only what this run
            // writes.
            File.Delete(copied);
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(NAZCA5Key))
                {
                    key.SetValue("InstallDir", installDir);
                }

                Assert.Equal(1, Run("-s", "USAGE"));
                // The usage upload runs only after a licence was obtained.
                Assert.False(File.Exists(copied));
            }
            finally
            {
                // Passing false makes the delete not throw when the key is already gone.
                Registry.LocalMachine.DeleteSubKeyTree(NAZCA5Key, false);
                Directory.Delete(installDir, true);
            }
        }

        [Fact]
        public void Network_ManagerOnThisMachineHoldsNothing_ExitsOne()
        {
            Assert.Equal(1, Run("-n", "USAGE"));
        }

        [Theory]
        [InlineData(2, new string[0])]
        [InlineData(3, new[] { "-x", "USAGE" })]
        public void ArgumentErrors_ExitWithTheirCodes(int expected, string[] args)
        {
            Assert.Equal(expected, Run(args));
        }
    }
}
