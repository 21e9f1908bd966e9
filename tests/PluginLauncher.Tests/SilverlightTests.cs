/*
 * Tests the Silverlight path: a full silent install, a missing download, an invalid download link,
 * a patch without Silverlight installed, and HandleSpecialCases on a bad link. The silent runs go
 * through ManualPluginInstallation and its progress dialog. Answering presses btnOk on each
 * message box.
 */
using System.IO;
using Automation.PluginInstallation;
using Automation.PluginLauncher;
using Xunit;

namespace PluginLauncher.Tests
{
    public class SilverlightTests : Sandbox
    {
        [Fact]
        public void SilentInstallDownloadsInstallsAndPatches()
        {
            // Both the 32-bit and the 64-bit installers are served, so the download succeeds.
            PutInstaller(Served, "Silverlight.exe", "Silverlight_x64.exe");

            var messages = Answering("btnOk", () => new ManualPluginInstallation(InstallTech.Silverlight).StartPluginInstallation());

            Assert.Equal(0, Program.ExitCode);
            Assert.Equal(new[] { "Automation for Silverlight was installed successfully." }, messages);
            // A successful patch leaves System.Windows.ini in the bin directory.
            Assert.True(File.Exists(PluginCommon.GetBinDirectory() + "System.Windows.ini"));
            Assert.True(new Silverlightinstallation().IsInstalled());
            // The run must leave PluginCommon.BaseUrl set to the expected base address.
            Assert.Equal("http://download.microsoft.com", PluginCommon.BaseUrl);
        }

        [Fact]
        public void MissingDownloadEndsInConnectionLost()
        {
            // Nothing is served, so the download fails and ends in Error_ConnectionLost.
            var messages = Answering("btnOk", () => new ManualPluginInstallation(InstallTech.Silverlight).StartPluginInstallation());

            Assert.Equal((int)ErrorCode.Error_ConnectionLost, Program.ExitCode);
            Assert.Equal(new[] { "The connection was lost while downloading Silverlight. Do you want to retry?" }, messages);
        }

        [Fact]
        public void InvalidDownloadLinkEndsInConnectionLost()
        {
            // Replaces the 32-bit link setting in memory. Reload in the finally block restores the
            // saved value so later tests see the real link.
            Automation.PluginInstallation.Properties.Settings.Default["SILVERLIGHT_32_DOWNLOAD_LINK"] = "not a link";
            try
            {
                var messages = Answering("btnOk", () => new ManualPluginInstallation(InstallTech.Silverlight).StartPluginInstallation());

                Assert.Equal((int)ErrorCode.Error_ConnectionLost, Program.ExitCode);
                Assert.Equal(new[] { "The connection was lost while downloading Silverlight. Do you want to retry?" }, messages);
            }
            finally
            {
                Automation.PluginInstallation.Properties.Settings.Default.Reload();
            }
        }

        [Fact]
        public void PatchFailsWhenSilverlightIsNotInstalled()
        {
            // With nothing installed the patch has nothing to patch, so it returns Error_Patch.
            Assert.Equal(ErrorCode.Error_Patch, new Silverlightinstallation().InstallPatch());
            Assert.False(new Silverlightinstallation().IsInstalled());
        }

        [Fact]
        public void BaseUrlOfABadLinkIsEmpty()
        {
            // Text that is not a link yields an empty base URL rather than an exception.
            Assert.Equal(string.Empty, PluginCommon.HandleSpecialCases("not a link"));
        }
    }
}
