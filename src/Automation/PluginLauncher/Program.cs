/*
 * Reads the first command-line argument, ignoring case, and chooses what to do. Some values start
 * a silent install for one technology; "silumulatorpatch" and "chromepatch" run a single patch
 * action and return at once; any other value returns without doing anything. With no argument it
 * shows the ManualPluginInstallation window. Only the install paths end with
 * Environment.Exit(ExitCode), so ExitCode affects only those paths.
 */
using System;
using System.Windows.Forms;
using Automation.PluginInstallation;
using ExtensionInstallation;

namespace Automation.PluginLauncher
{
    static class Program
    {
        /// <summary>
        /// Starts at 1 and is passed to Environment.Exit after an install; the install code is
        /// expected to set it.
        /// </summary>
        public static int ExitCode = 1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Element 0 is the program path, so the chosen action is read from element 1.
            string[] cmdArgs = Environment.GetCommandLineArgs();
            InstallTech installTech = InstallTech.None;

            Application.EnableVisualStyles();

            // Only the first argument is read; any others are ignored.
            if (cmdArgs.Length > 1)
            {
                if (cmdArgs[1].ToLower().Equals("silverlight"))
                {
                    //Application starts with install silverlight silent mode
                    installTech = InstallTech.Silverlight;
                }
                else if (cmdArgs[1].ToLower().Equals("flex"))
                {
                    //Application starts with install flex silent mode
                    installTech = InstallTech.Flex;
                }
                else if (cmdArgs[1].ToLower().Equals("silumulatorpatch"))
                {
                    //Apply patch to Flex installer
                    Flexinstallation installFlex = new Flexinstallation();
                    // The returned ErrorCode is dropped, and the return skips Environment.Exit, so
                    // ExitCode does not apply to this path.
                    installFlex.InstallPatch();
                    return;
                }
                else if (cmdArgs[1].ToLower().Equals("chrome"))
                {
                    //Application starts with install chrome silent mode
                    installTech = InstallTech.Chrome;
                }
                else if (cmdArgs[1].ToLower().Equals("firefox"))
                {
                    //Application starts with install firefox silent mode
                    installTech = InstallTech.Firefox;
                }
                else if (cmdArgs[1].ToLower().Equals("chromepatch"))
                {
                    //Apply patch to chrome Extension                                    
                    BrowserExtensionInstaller chromeExtension = new BrowserExtensionInstaller(InstallTech.Chrome);
                    chromeExtension.Reset();
                    return;
                }
                else
                {
                    // An unknown argument ends Main without starting any installation.
                    return;
                }
                // Reached only by the four install choices; the two patch branches and the unknown
                // case have already returned.
                ManualPluginInstallation pluginInstallation = new ManualPluginInstallation(installTech);
                pluginInstallation.StartPluginInstallation();
            }
            else
            {
                // Called only in the windowed path, before the first form is created, which this
                // setting requires.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ManualPluginInstallation());
            }
            Environment.Exit(ExitCode);
        }
    }
}
