using System;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;

namespace Automation.PluginInstallation
{
    /// <summary>
    /// Checks and values that the installers, the progress window and the message window share.
    /// </summary>
    public class PluginCommon
    {
        #region Shared values

        /// <summary>
        /// Set by the download-complete handlers: true when the file arrived.
        /// </summary>
        public static bool isConnected;
        /// <summary>
        /// Set when the user chose to retry in the message window.
        /// </summary>
        public static bool isRetryChosen;
        /// <summary>
        /// Set when an installer asked for a restart.
        /// </summary>
        public static bool isRestartRequired;
        /// <summary>
        /// Scheme and host of the last Silverlight download link.
        /// </summary>
        public static string BaseUrl = string.Empty;
        /// <summary>
        /// The message code of the last finished Flex download.
        /// </summary>
        public static string _Msg = string.Empty;

        #endregion

        /// <summary>
        /// The Windows versions that the Flex installer tells apart.
        /// </summary>
        public enum OsEnums { Windows8, WindowsServer2012, Other };

        /// <summary>
        /// Whether this process runs with administrator rights.
        /// </summary>
        public static bool IsRunningAsAdministrator()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// The Windows version this runs on. Windows 8 and 8.1 are version 6.2 and 6.3; a server
        /// edition has a product type other than WinNT.
        /// </summary>
        public static OsEnums GetOs()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT || os.Version.Major != 6 || os.Version.Minor < 2)
                return OsEnums.Other;
            object productType = GetRegistryKeyValue(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\ProductOptions", "ProductType");
            if (productType != null && !productType.ToString().Equals("WinNT"))
                return OsEnums.WindowsServer2012;
            return OsEnums.Windows8;
        }

        /// <summary>
        /// Whether the operating system is 64-bit.
        /// </summary>
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Returns the value, or null when the key or the value is missing.
        /// </summary>
        public static object GetRegistryKeyValue(RegistryKey root, string subKey, string valueName)
        {
            using (RegistryKey key = root.OpenSubKey(subKey, false))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }

        /// <summary>
        /// The program folder of the installed Silverlight, ending with a separator. Silverlight
        /// records its version in the registry and installs below Program Files in a folder of
        /// that name. Throws when Silverlight is not installed.
        /// </summary>
        public static string GetBinDirectory()
        {
            object version = GetRegistryKeyValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Silverlight", "Version");
            if (version == null)
                throw new DirectoryNotFoundException("Silverlight is not installed.");
            return Path.Combine(Path.Combine(Environment.ExpandEnvironmentVariables("%ProgramFiles%"), "Microsoft Silverlight"), version.ToString()) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Makes the folder that the Silverlight patch writes into. Returns true when it could not.
        /// </summary>
        public static bool CreateDirectories()
        {
            try
            {
                Directory.CreateDirectory(GetBinDirectory());
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// The scheme and host of a download link, or an empty string for a link that is not an
        /// absolute URI.
        /// </summary>
        public static string HandleSpecialCases(string link)
        {
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                return string.Empty;
            return uri.GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// Gives back the message code it was given.
        /// </summary>
        public static string GetMsgCode(string code)
        {
            return code;
        }

        /// <summary>
        /// The technology's name as it stands in registry paths.
        /// </summary>
        public static string GetTechnologyName(InstallTech installTech)
        {
            return installTech.ToString();
        }
    }
}
