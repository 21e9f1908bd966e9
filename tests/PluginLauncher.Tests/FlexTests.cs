/*
 * Tests Flexinstallation: a full silent install, a failed first download, a retry after the second
 * download failed, patch writing and a failing installer. PutInstaller places installer files
 * either in Served, where downloads are fetched from, or straight in Application.StartupPath.
 * TrustFolder is derived from XDG_CONFIG_HOME, so the patch output lands inside the test's own
 * config folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Automation.PluginInstallation;
using Automation.PluginLauncher;
using Xunit;

namespace PluginLauncher.Tests
{
    public class FlexTests : Sandbox
    {
        private string TrustFolder
        {
            // The patch writes AutomationTrust.cfg into this folder. Two tests read it back from
            // here.
            get { return Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Macromedia", "Flash Player", "#Security", "FlashPlayerTrust"); }
        }

        [Fact]
        public void SilentInstallDownloadsAndInstallsBothPlayersThenPatches()
        {
            // Both the debug and the standalone player are served, so both downloads succeed.
            PutInstaller(Served, "flashplayer_24_sa_debug.exe", "flashplayer_24_sa.exe");
            Assert.False(new Flexinstallation().IsInstalled());

            var messages = Answering("btnOk", () => new ManualPluginInstallation(InstallTech.Flex).StartPluginInstallation());

            Assert.Equal(new[] { "Automation for Flex was installed successfully." }, messages);
            Assert.Equal(0, Program.ExitCode);
            Assert.True(new Flexinstallation().IsInstalled());
            Assert.True(File.Exists(Path.Combine(TrustFolder, "AutomationTrust.cfg")));
            // After a successful install, the downloaded standalone installer must be gone from
            // StartupPath.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "flashplayer_24_sa.exe")));
        }

        [Fact]
        public void FailedFirstDownloadEndsInConnectionLost()
        {
            // Only the standalone player is served, so the debug player's download fails. The run
            // ends in Error_ConnectionLost and leaves no installer behind.
            PutInstaller(Served, "flashplayer_24_sa.exe");

            var messages = Answering("btnOk", () => new ManualPluginInstallation(InstallTech.Flex).StartPluginInstallation());

            Assert.Equal(new[] { "The connection was lost while downloading Flex. Do you want to retry?" }, messages);
            Assert.Equal((int)ErrorCode.Error_ConnectionLost, Program.ExitCode);
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "flashplayer_24_sa.exe")));
        }

        [Fact]
        public void RetryAfterTheSecondDownloadFailedFetchesTheFirstFileAgain()
        {
            // Only the debug player is served at first, so the first download call gets that file
            // but fails on the standalone one.
            PutInstaller(Served, "flashplayer_24_sa_debug.exe");
            Flexinstallation flex = new Flexinstallation();
            bool completed = false;
            // completed is reset before each call. The wait pumps events with DoEvents so the
            // completion handler can run, giving up after 100 times 100 ms, about 10 seconds.
            flex.OnDownloadFileCompleted += () => completed = true;
            Action download = () =>
            {
                completed = false;
                flex.DownloadFileFromWeb();
                for (int i = 0; i < 100 && !completed; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            };
            try
            {
                download();
                File.WriteAllText(Path.Combine(Served, "flashplayer_24_sa.exe"), "the standalone player");
                // The standalone file is served now, so this second call is the retry.
                download();

                // The debug file in StartupPath must match the served bytes after the retry.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Served, "flashplayer_24_sa_debug.exe")), File.ReadAllBytes(Path.Combine(Application.StartupPath, "flashplayer_24_sa_debug.exe")));
            }
            finally
            {
                // DeleteFiles runs even if an assertion fails, so no downloaded files are left in
                // StartupPath.
                flex.DeleteFiles();
            }
        }

        [Fact]
        public void PatchWritesConfigAndTrustFiles()
        {
            // With a writable config folder the patch succeeds.
            Assert.Equal(ErrorCode.Error_None, new Flexinstallation().InstallPatch());

            string config = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "mm.cfg"));
            // mm.cfg must hold the log path under the trust folder, written with backslashes.
            Assert.Contains(@"\Macromedia\Flash Player\#Security\FlashPlayerTrust\flashlog.txt", config);
            Assert.StartsWith("# Flash Player trusts", File.ReadAllText(Path.Combine(TrustFolder, "AutomationTrust.cfg")));
        }

        [Fact]
        public void PatchFailsWhenTheTrustFilesCannotBeWritten()
        {
            // A plain file takes the place of the folder the trust path needs. Creating the
            // directories then fails, and InstallPatch reports Error_Patch.
            File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Macromedia"), string.Empty);

            Assert.Equal(ErrorCode.Error_Patch, new Flexinstallation().InstallPatch());
        }

        [Fact]
        public void InstallStopsAtTheFirstInstallerThatFails()
        {
            PutInstaller(Application.StartupPath, "flashplayer_24_sa.exe");
            // DebuggerExes is overridden so the first installer is missing and the second one
            // exists. The next assertion checks that the second one never ran after the first
            // failed.
            Flexinstallation flex = new Flexinstallation { DebuggerExes = new List<string> { "missing.exe", "flashplayer_24_sa.exe" } };
            try
            {
                Assert.Equal(ErrorCode.Error_Installation, flex.InstallDownloadFile());
                Assert.False(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("windir"), "SysWOW64", "FlashPlayerApp.exe")));
            }
            finally
            {
                flex.DeleteFiles();
            }
        }
    }
}
