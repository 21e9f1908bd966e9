/*
 * Declares the shared result codes, the installer technology kinds and the two callback signatures
 * that download progress and completion events use.
 */
using System.ComponentModel.Design;
using Plugins;

namespace Automation.PluginInstallation
{
    public enum ErrorCode
    {
        /// <summary>
        /// Error_None is declared first, so it has the value 0 and is the default for any
        /// unassigned ErrorCode.
        /// </summary>
        Error_None,
        Error_ConnectionLost,
        Error_Aborted,
        Error_Installation,
        Error_UAC,
        Error_Patch,
        Error_Restart,
        Error_ExtensionFileNotFound,
        Error_BrowserNotInstalled,
        Error_Unknown,
    };

    public enum InstallTech
    {
        Silverlight,
        Flex,
        None,
        Chrome,
        Firefox
    };

    public delegate void UpdatePercentage(int percentage);
    public delegate void DownloadFileCompleted();
}
