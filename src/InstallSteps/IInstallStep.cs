/*
 * Defines an install step that reports whether it is complete, runs and returns an ErrorCode, and
 * can be reset.
 */
using System;
using System.Windows.Forms;
using Plugins;
using Automation.PluginInstallation;

namespace InstallSteps
{
    interface IInstallStep
    {
        bool IsComplete();
        ErrorCode Execute();
        void Reset();
    }
}
