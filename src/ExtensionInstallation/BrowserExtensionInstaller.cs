/*
 * Installs a Chrome or Firefox extension for the whole machine by writing the path of an extension
 * file into HKLM registry keys. The constructor fixes the file names and picks a target folder.
 * That folder is the application's startup folder when a terminal-services marker key exists, and
 * a folder under %ProgramData% otherwise. Execute needs administrator rights and a registry key
 * showing the client for that browser. The per-browser install then copies the embedded file to
 * the folder (skipped on terminal services, where the file must already be there), confirms it
 * exists and writes the registry values that IsComplete later looks for.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Automation.PluginInstallation;
using InstallSteps;
using Microsoft.Win32;

namespace ExtensionInstallation
{
    internal class BrowserExtensionInstaller : IInstallStep
    {
        /// <summary>
        /// Selects the branch each method takes; only Chrome and Firefox are handled, and any other
        /// value makes IsComplete and Execute fail.
        /// </summary>
        private InstallTech _mInstallTech;
        private string _mstrChromeExtensionFile;
        private string _mstrFFExtensionFile;
        private string _mstrCustomInstallFolder;
        /// <summary>
        /// Prefix joined with a file name to form the manifest resource name, e.g. the prefix
        /// followed by "AA_CHROME_PLUGIN.crx".
        /// </summary>
        private string _mstrEmbeddedResourcePath;

        public BrowserExtensionInstaller(InstallTech oType)
        {
            _mstrChromeExtensionFile = "AA_CHROME_PLUGIN.crx";
            _mstrFFExtensionFile = "AA_FIREFOX_PLUGIN.xpi";
            _mInstallTech = oType;
            _mstrEmbeddedResourcePath = "IxbeTro.Resources.";
            // The terminal-services check runs once here, so the target folder stays fixed for the
            // life of the instance.
            if (InstallationIsOnTerminalServices()) _mstrCustomInstallFolder = Application.StartupPath;
            else _mstrCustomInstallFolder = string.Format(@"{0}\Blue Prism\", Environment.ExpandEnvironmentVariables(@"%ProgramData%"));
        }

        /// <summary>
        /// Returns true only when the HKLM extension key exists and holds the value name the
        /// install writes; an unknown technology throws inside the try and, like any registry
        /// error, yields false.
        /// </summary>
        public bool IsComplete()
        {
            try
            {
                if (_mInstallTech == InstallTech.Chrome)
                {
                    // Must match the key written by InstallPluginForChrome, or a finished install
                    // would never be reported as complete.
                    var strKey = @"SOFTWARE\Wow6432Node\Google\Chrome\Extensions";
                    using (var oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey, false))
                    {
                        if (oHKLMKey == null) return false;
                        return oHKLMKey.GetValueNames().Contains("bbjinngbahmhmfpblepnoooloiohglgj");
                    }
                }
                else if (_mInstallTech == InstallTech.Firefox)
                {
                    var strKey = @"SOFTWARE\Mozilla\Firefox\Extensions";
                    using (var oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey, false))
                    {
                        if (oHKLMKey == null) return false;
                        else return oHKLMKey.GetValueNames().Contains("elvero@elvero.com");
                    }
                }
                else throw new Exception("Invalid install technology"); // should never get here
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks run in order (administrator, then client present, then per-browser install) and
        /// the first failure decides the code; any exception becomes Error_Unknown.
        /// </summary>
        public ErrorCode Execute()
        {
            var oEC = ErrorCode.Error_None;
            try
            {
                if (PluginCommon.IsRunningAsAdministrator())
                {
                    if (CheckIfBrowserInstalled())
                    {
                        if (this._mInstallTech == InstallTech.Chrome) oEC = InstallPluginForChrome();
                        else if (this._mInstallTech == InstallTech.Firefox) oEC = InstallPluginForFF();
                        else oEC = ErrorCode.Error_Unknown;
                    }
                    else oEC = ErrorCode.Error_BrowserNotInstalled;
                }
                else oEC = ErrorCode.Error_UAC;
            }
            catch
            {
                oEC = ErrorCode.Error_Unknown;
            }
            return oEC;
        }

        /// <summary>
        /// Acts only for Chrome, starting it with the quoted extension path so a folder containing
        /// spaces stays one argument; for Firefox nothing happens.
        /// </summary>
        public void Reset()
        {
            if (_mInstallTech == InstallTech.Chrome)
            {
                var strFile = string.Format("{0}\\{1}", _mstrCustomInstallFolder, _mstrChromeExtensionFile);
                var oPSI = new System.Diagnostics.ProcessStartInfo("chrome", "\"" + strFile + "\"");
                System.Diagnostics.Process.Start(oPSI);
            }
        }

        private ErrorCode InstallPluginForChrome()
        {
            // The %ProgramData% folder already ends in a backslash, so this path holds a doubled
            // backslash, which Windows path handling accepts.
            string file = string.Format("{0}\\{1}", _mstrCustomInstallFolder, _mstrChromeExtensionFile);

            if (InstallationIsOnTerminalServices() == false)
                DeployPluginFileToSystem(_mstrChromeExtensionFile);

            if (System.IO.File.Exists(file) == false)
                return ErrorCode.Error_ExtensionFileNotFound;

            const string l_insKey = @"SOFTWARE\Wow6432Node\Google\Chrome\Extensions";
            // Opened for writing; when the key is missing it is created and then opened again for
            // writing.
            RegistryKey oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(l_insKey, true);
            if (oHKLMKey == null)
            {
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(l_insKey);
                oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(l_insKey, true);
            }

            // The value name is the extension ID and its data is the .crx path; a companion value
            // with the _IID suffix is written next to it.
            oHKLMKey.SetValue("bbjinngbahmhmfpblepnoooloiohglgj", file, RegistryValueKind.String);
            oHKLMKey.SetValue("bbjinngbahmhmfpblepnoooloiohglgj_IID", "plugin-5466702118553648820", RegistryValueKind.String);
            return ErrorCode.Error_None;
        }

        /// <summary>
        /// True only when the marker subkey opens; a missing key or an access error gives false.
        /// </summary>
        private bool InstallationIsOnTerminalServices()
        {
            // If ThinApp registry path corresponding to elverofirefoxextension 
            // exists, then ThinApp is selected, and this has been
            // installed for terminal services
            try
            {
                var strThinAppRegistryPath = @"SOFTWARE\Thinstall\extensions\elverobackendplugin_TS\installed";
                var oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strThinAppRegistryPath, false);
                if (oHKLMKey != null) return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        private ErrorCode InstallPluginForFF()
        {
            // Same folder and separator rule as the Chrome path, using the .xpi file name.
            var file = string.Format("{0}\\{1}", _mstrCustomInstallFolder, _mstrFFExtensionFile);

            if (InstallationIsOnTerminalServices() == false)
                DeployPluginFileToSystem(_mstrFFExtensionFile);

            if (System.IO.File.Exists(file) == false)
                return ErrorCode.Error_ExtensionFileNotFound;
            
            const string insKey = @"SOFTWARE\Mozilla\Firefox\Extensions";
            RegistryKey oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(insKey, true);
            if (oHKLMKey == null)
            {
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(insKey);
                oHKLMKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(insKey, true);
            }
            // The value name is the extension ID and its data is the .xpi path; IsComplete checks
            // for this same name.
            oHKLMKey.SetValue("elvero@elvero.com", file);

            return ErrorCode.Error_None;
        }

        /// <summary>
        /// Probes four registry locations in turn and stops at the first that opens. These are the
        /// HKLM vendor path with the lowercased enum name (Chrome gives "chrome"), then the same
        /// path under HKCU, then HKCU and HKLM paths named by PluginCommon.GetTechnologyName. Any
        /// exception gives false.
        /// </summary>
        private bool CheckIfBrowserInstalled()
        {
            try
            {
                var key = string.Format(@"SOFTWARE\Wow6432Node\Jalnorio\Automation Anywhere\{0}", _mInstallTech.ToString().ToLower());
                var aaKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, false);

                // If key is null, check HKCU. User might not be admin but installing for themselves
                if (aaKey == null)
                {
                    aaKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(string.Format(@"Software\Jalnorio\Automation Anywhere\{0}", _mInstallTech.ToString().ToLower()), false);
                    if (aaKey == null)
                    {
                        aaKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(string.Format(@"Software\Automation Anywhere\{0}", PluginCommon.GetTechnologyName(_mInstallTech)), false);
                        if (aaKey == null)
                        {
                            aaKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\WOW6432Node\Automation Anywhere\{0}", PluginCommon.GetTechnologyName(_mInstallTech)), false);
                            if (aaKey == null) return false;
                        }
                    }
                }

                // Only the key's existence matters, so it is closed straight away.
                aaKey.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the embedded resource named by the prefix plus file name into the install folder,
        /// replacing any earlier copy; any failure, including a missing resource, returns
        /// Error_Patch.
        /// </summary>
        private ErrorCode DeployPluginFileToSystem(string file)
        {
            try
            {
                // Create install folder if it does not exist
                if (!System.IO.Directory.Exists(_mstrCustomInstallFolder))
                    System.IO.Directory.CreateDirectory(_mstrCustomInstallFolder);

                // copy extension files to known path
                using (Stream iStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_mstrEmbeddedResourcePath + file))
                {
                    var strFilePath = _mstrCustomInstallFolder + @"\" + file;
                    if (System.IO.File.Exists(strFilePath)) System.IO.File.Delete(strFilePath);

                    // write extension file to crx path
                    var binFile = new byte[iStream.Length];
                    // The buffer is sized to the whole stream length and filled with a single read
                    // before the bytes are written out.
                    iStream.Read(binFile, 0, binFile.Length);
                    System.IO.File.WriteAllBytes(strFilePath, binFile);
                }
            }
            catch
            {
                return ErrorCode.Error_Patch;
            }

            return ErrorCode.Error_None;
        }
    }
}
