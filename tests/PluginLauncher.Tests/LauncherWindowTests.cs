/*
 * Runs the launcher window end to end. With only the Chrome tool key added, all four technologies
 * first read as not installed. After choosing Chrome and pressing Install, Chrome's label reads as
 * installed.
 */
using System.Linq;
using System.Windows.Forms;
using Automation.PluginInstallation;
using Xunit;

namespace PluginLauncher.Tests
{
    public class LauncherWindowTests : Sandbox
    {
        [Fact]
        public void WindowShowsTheStatesAndInstallsTheChosenTechnology()
        {
            BrowserExtensionTests.AddToolKey(InstallTech.Chrome);
            using (ManualPluginInstallation window = new ManualPluginInstallation())
            {
                window.Show();
                RadioButton[] technologies = Field<RadioButton[]>(window, "rdoTechnologies");
                Assert.Equal(new[] { "Silverlight: not installed", "Flex: not installed", "Chrome: not installed", "Firefox: not installed" }, technologies.Select(t => t.Text));

                // Index 2 is Chrome, following the order of the window's technologies array.
                technologies[2].Checked = true;
                // Answering presses btnOk on the result message so the modal dialog does not block
                // the click.
                Answering("btnOk", () => Field<AACommandButton>(window, "btnInstall").PerformClick());

                Assert.Equal("Chrome: installed", technologies[2].Text);
            }
        }
    }
}
