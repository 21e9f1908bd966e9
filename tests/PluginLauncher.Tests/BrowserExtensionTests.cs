/*
 * Tests the browser-extension path for Chrome and Firefox, both through ManualPluginInstallation
 * and through BrowserExtensionInstaller directly. A successful install needs the tool key written
 * by AddToolKey; without it, Execute reports the browser as missing. The Chrome patch test puts a
 * fake chrome command first on PATH to capture the file the installer asks the browser to open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Automation.PluginInstallation;
using Automation.PluginLauncher;
using ExtensionInstallation;
using InstallSteps;
using Microsoft.Win32;
using Xunit;

namespace PluginLauncher.Tests
{
    public class BrowserExtensionTests : Sandbox
    {
        /// <summary>
        /// The automation tool's key for the browser, the first that CheckIfBrowserInstalled
        /// looks for.
        /// </summary>
        internal static void AddToolKey(InstallTech tech)
        {
            // CreateSubKey returns an open key, which is closed at once because only its existence
            // matters. The last segment is the enum name in lower case, such as chrome.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\Jalnorio\Automation Anywhere\" + tech.ToString().ToLower()).Close();
        }

        [Theory]
        [InlineData(InstallTech.Chrome, @"SOFTWARE\Wow6432Node\Google\Chrome\Extensions", "bbjinngbahmhmfpblepnoooloiohglgj", "AA_CHROME_PLUGIN.crx")]
        [InlineData(InstallTech.Firefox, @"SOFTWARE\Mozilla\Firefox\Extensions", "elvero@elvero.com", "AA_FIREFOX_PLUGIN.xpi")]
        public void SilentInstallCopiesTheExtensionAndRegistersIt(InstallTech tech, string key, string valueName, string file)
        {
            AddToolKey(tech);

            // Runs the silent path without showing the window. Answering presses btnOk on each
            // message box and returns the texts it saw.
            var messages = Answering("btnOk", () => new ManualPluginInstallation(tech).StartPluginInstallation());

            Assert.Equal(new[] { "Automation for " + tech + " was installed successfully." }, messages);
            Assert.Equal(0, Program.ExitCode);
            // The extension file must be copied under ProgramData. The browser's registry value
            // must then name a file that exists.
            string copied = Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "Blue Prism", file);
            Assert.True(File.Exists(copied));
            Assert.True(File.Exists((string)Registry.LocalMachine.OpenSubKey(key).GetValue(valueName)));
            Assert.True(((IInstallStep)new BrowserExtensionInstaller(tech)).IsComplete());
        }

        [Fact]
        public void InstallWithoutTheBrowserFails()
        {
            // No tool key is added here, so the browser counts as absent, the install fails and
            // nothing is marked complete.
            IInstallStep step = new BrowserExtensionInstaller(InstallTech.Firefox);

            Assert.Equal(ErrorCode.Error_BrowserNotInstalled, step.Execute());
            Assert.False(step.IsComplete());
        }

        [Fact]
        public void ChromePatchOpensTheExtensionFileInChrome()
        {
            string opened = Path.Combine(Folder, "opened");
            string commands = Directory.CreateDirectory(Path.Combine(Folder, "commands")).FullName;
            // The fake command writes each argument it receives on its own line into the opened
            // file.
            File.WriteAllText(Path.Combine(commands, "chrome"), "#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + opened + "'\n");
            Process.Start("chmod", "+x \"" + commands + "/chrome\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepending makes the fake command win over any real one. The finally block restores
            // PATH even if Reset throws.
            Environment.SetEnvironmentVariable("PATH", commands + Path.PathSeparator + path);
            try
            {
                new BrowserExtensionInstaller(InstallTech.Chrome).Reset();
                // The browser is started without waiting, so the test polls up to 50 times 100 ms,
                // about 5 seconds, for the file to appear.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    Thread.Sleep(100);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }

            // Trim drops the newline printf adds. The expected path uses a backslash, as the
            // installer builds it.
            Assert.Equal(Environment.GetEnvironmentVariable("ProgramData") + @"\Blue Prism\AA_CHROME_PLUGIN.crx", File.ReadAllText(opened).Trim());
        }
    }
}
