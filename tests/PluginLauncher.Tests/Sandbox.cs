using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Automation.PluginInstallation;
using Automation.PluginLauncher;
using Microsoft.Win32;
using Xunit;

// The jobs share the process's environment, current folder, registry and static flags.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginLauncher.Tests
{
    /// <summary>
    /// A test's own machine: HKLM in a Mono registry of this run's own, emptied after each test,
    /// and ProgramData, ProgramFiles, windir and the application-data folder in a folder of the
    /// test's own. The stand-ins of stubs/commands are on PATH, and downloads go through the
    /// stand-in download server, which serves the folder Served.
    /// </summary>
    public abstract class Sandbox : IDisposable
    {
        protected static readonly string RepoRoot = FindRepoRoot(AppDomain.CurrentDomain.BaseDirectory);
        protected static readonly string Served = Path.Combine(Path.GetTempPath(), "PluginLauncher.Tests.served");
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "PluginLauncher.Tests." + Guid.NewGuid().ToString("N"));

        static Sandbox()
        {
            // Mono reads MONO_REGISTRY_PATH once, at the first use of the registry.
            string registry = Path.Combine(Path.GetTempPath(), "PluginLauncher.Tests.registry");
            if (Directory.Exists(registry))
                Directory.Delete(registry, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(RepoRoot, "stubs", "commands") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            int port = new Random().Next(20000, 40000);
            Stubs.DownloadServer.Start(Served, port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        protected Sandbox()
        {
            foreach (string name in new[] { "ProgramData", "ProgramFiles", "windir", "XDG_CONFIG_HOME" })
            {
                Environment.SetEnvironmentVariable(name, Directory.CreateDirectory(Path.Combine(Folder, name)).FullName);
            }
            Directory.CreateDirectory(Served);
            PluginCommon.isConnected = PluginCommon.isRetryChosen = PluginCommon.isRestartRequired = false;
            Program.ExitCode = 1;
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
            Directory.Delete(Folder, true);
            Directory.Delete(Served, true);
        }

        private static string FindRepoRoot(string folder)
        {
            return Directory.Exists(Path.Combine(folder, "stubs")) ? folder : FindRepoRoot(Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar)));
        }

        /// <summary>
        /// Puts the installer stand-in into a folder under each of the names given.
        /// </summary>
        protected static void PutInstaller(string folder, params string[] names)
        {
            foreach (string name in names)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Installer.exe"), Path.Combine(folder, name), true);
        }

        /// <summary>
        /// Runs a job, answering each result window that opens meanwhile with the button of that
        /// name (btnOk or btnNo), and gives back the messages answered. A progress window still
        /// open after 30 seconds is closed, so that a job that stalls ends.
        /// </summary>
        protected static List<string> Answering(string buttonName, Action job)
        {
            List<string> messages = new List<string>();
            List<Form> answered = new List<Form>();
            DateTime deadline = DateTime.Now.AddSeconds(30);
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    if (DateTime.Now > deadline)
                        foreach (AutomationInstallation progress in Application.OpenForms.OfType<AutomationInstallation>().ToList())
                            progress.Close();
                    foreach (FrmMessage message in Application.OpenForms.OfType<FrmMessage>().Where(f => f.Visible && !answered.Contains(f)).ToList())
                    {
                        answered.Add(message);
                        messages.Add(Field<RichTextBox>(message, "txtMessageText").Text);
                        Field<Button>(message, buttonName).PerformClick();
                    }
                };
                timer.Start();
                job();
            }
            return messages;
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
