// Stand-in for the Silverlight and Flash Player installers, which are Windows programs: the
// download server hands this program out under each installer's file name, and it does the part
// of the install that the launcher checks afterwards. Silverlight records its version in the
// registry and puts its core file in its program folder (ProgramFiles); Flash Player records its
// version under its product key and puts FlashPlayerApp.exe in windir's SysWOW64.
// INSTALLER_EXIT_CODE, when set, is the exit code of an install that failed: nothing is installed.
using System;
using System.IO;
using Microsoft.Win32;

namespace Stubs
{
    public static class Installer
    {
        public static int Main(string[] args)
        {
            int exitCode;
            if (int.TryParse(Environment.GetEnvironmentVariable("INSTALLER_EXIT_CODE"), out exitCode) && exitCode != 0)
                return exitCode;

            string name = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
            if (name.ToLower().StartsWith("silverlight"))
            {
                const string version = "5.1.50918.0";
                SetValue(@"SOFTWARE\Microsoft\Silverlight", "Version", version);
                string folder = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), "Microsoft Silverlight"), version);
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "System.Windows.dll"), string.Empty);
            }
            else
            {
                const string product = "{2099D8A7-8F3B-4726-A883-4A1462D7D8E9}";
                SetValue(@"SOFTWARE\" + product, "ProductVersion", "24.0.0.194");
                SetValue(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + product, "ProductVersion", "24.0.0.194");
                string folder = Path.Combine(Environment.GetEnvironmentVariable("windir"), "SysWOW64");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "FlashPlayerApp.exe"), string.Empty);
            }
            Console.WriteLine("{0} {1}: installed", name, string.Join(" ", args));
            return 0;
        }

        private static void SetValue(string subKey, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
