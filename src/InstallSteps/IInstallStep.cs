using System;
using System.Windows.Forms;
using Plugins;
using System.ComponentModel.Design;

namespace InstallSteps
{
    /// <summary>
    /// Internal by default, like IPluginInstaller, so steps exist only within this assembly.
    /// </summary>
    interface IInstallStep
    {
        System.Boolean IsComplete();
        Automation.PluginInstallation.ErrorCode Execute();
        void Reset();
    }
}
