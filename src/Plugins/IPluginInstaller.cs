/*
 * Describes a plugin installer that downloads from DownloadLink, installs the download, applies a
 * patch, checks installation, cancels and deletes files. It reports download progress and
 * completion through its two events.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

using Automation.PluginInstallation;

namespace Plugins
{
    interface IPluginInstaller
    {
        List<string> DebuggerExes { get; set; }
        string DownloadLink { get; set; }
        event UpdatePercentage OnUpdatePercentage;
        event DownloadFileCompleted OnDownloadFileCompleted;
        ErrorCode DownloadFileFromWeb();
        ErrorCode InstallDownloadFile();
        ErrorCode InstallPatch();
        bool IsInstalled();
        void RaiseCancelEvent();
        bool DeleteFiles();
    }
}
