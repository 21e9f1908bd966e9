using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

using System.ComponentModel.Design;

namespace Plugins
{
    /// <summary>
    /// Declared without an access modifier, so this contract is internal and only types inside this
    /// assembly can implement or use it.
    /// </summary>
    interface IPluginInstaller
    {
        System.Collections.Generic.List<System.String> DebuggerExes { get; set; }
        System.String DownloadLink { get; set; }
        event Automation.PluginInstallation.UpdatePercentage OnUpdatePercentage;
        event Automation.PluginInstallation.DownloadFileCompleted OnDownloadFileCompleted;
        Automation.PluginInstallation.ErrorCode DownloadFileFromWeb();
        Automation.PluginInstallation.ErrorCode InstallDownloadFile();
        Automation.PluginInstallation.ErrorCode InstallPatch();
        System.Boolean IsInstalled();
        void RaiseCancelEvent();
        System.Boolean DeleteFiles();
    }
}
