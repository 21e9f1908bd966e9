/*
 * Downloads the Silverlight installer that fits the machine, runs it silently, and sets up
 * debugging support in the bin directory. DownloadFileFromWeb must run first, because
 * ConfigureDownloadLink sets DownloadLink and _fileName, and the install, delete and cancel steps
 * all build their paths from _fileName. Download progress and completion reach callers through the
 * two events, raised from WebClient callbacks. InstallPatch works with paths relative to the bin
 * directory while it is the current directory, then restores the previous one. RaiseCancelEvent
 * stops whichever of the download or the install process is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Automation.PluginInstallation
{
    public class Silverlightinstallation : Plugins.IPluginInstaller
    {
        #region Constants
        private const string silverlight64BitCoreFile = "System.Windows.dll";
        private const string silverlight64BitNIFile = "System.Windows.ni.dll";
        private const string silverlight64BitINIFile = "System.Windows.ini";
        private const string silverlight64BitDBGHIMFile = "dbgshim.dll";
        /// <summary>
        /// Written as UTF-16 text, with no byte order mark, by CreateSilverlightDebugSettingFile,
        /// only when the target file does not yet exist.
        /// </summary>
        private const string silverlight64BitDebugSettingsContents = "[.NET Framework Debugging Control]\r\nGenerateTrackingInfo=1\r\nAllowOptimize=0";
        #endregion

        #region Member variables
        /// <summary>
        /// UpdatePercentage Event 
        /// </summary>
        private UpdatePercentage _updatePercentageEvent;
        /// <summary>
        /// Download Complete Event
        /// </summary>
        private DownloadFileCompleted _downloadFileCompletedEvent;
        /// <summary>
        /// Set by ConfigureDownloadLink and then shared by the download target path, the install
        /// process path and DeleteFiles, so all three point at the same file.
        /// </summary>
        private string _fileName;
        private List<string> _debuggerExes;
        private string _downloadLink;
        /// <summary>
        /// Kept in fields, together with _process, so that RaiseCancelEvent can reach the running
        /// download or install from another call.
        /// </summary>
        private WebClient _webClient;
        private Process _process;
        #endregion

        #region Event Declaration
        /// <summary>
        /// The accessors combine handlers into the private delegate fields, which updateClient and
        /// downloadClient invoke directly.
        /// </summary>
        public event UpdatePercentage OnUpdatePercentage
        {
            add { _updatePercentageEvent += value; }
            remove { _updatePercentageEvent -= value; }
        }
        public event DownloadFileCompleted OnDownloadFileCompleted
        {
            add { _downloadFileCompletedEvent += value; }
            remove { _downloadFileCompletedEvent -= value; }
        }
        #endregion

        #region Property Declaration
        /// <summary>
        /// Set the Debugexe Name
        /// </summary>
        public List<string> DebuggerExes
        {
            get { return _debuggerExes; }
            set { _debuggerExes = value; }
        }
        /// <summary>
        /// Gets and sets the Download Link
        /// </summary>
        public string DownloadLink
        {
            get { return _downloadLink; }
            set { _downloadLink = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the bin directory, or an empty string when it cannot be determined.
        /// </summary>
        /// <returns></returns>
	    private string BinDirectory 
		{
			get
			{
				try
				{
					// Any failure gives an empty string; SetCurrentDirectory then leaves the
					// directory unchanged, and IsInstalled checks paths relative to the current
					// directory.
					return PluginCommon.GetBinDirectory();
				}
				catch (System.Exception)
				{
					return string.Empty;
				}
			}
		}
        /// <summary>
        ///This method used to download the Silverlight pack from internet. 
        /// </summary>
        /// <returns></returns>
        string DownloadFile()
        {
            string errDescription = string.Empty;
            try
            {
                // A new client is created on each call; the earlier one is only disposed by
                // RaiseCancelEvent.
                _webClient = new WebClient();
                Uri remotefilename = new Uri(DownloadLink);
                _webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(updateClient);
                _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(downloadClient);
                // The target path is built by plain concatenation, not Path.Combine, so any
                // separators come from the setting values. The call returns at once, so only
                // failures in starting the download reach the catch. Failures during the transfer
                // are reported later through downloadClient.
                _webClient.DownloadFileAsync(remotefilename, Application.StartupPath + Properties.Settings.Default.DOWNLOAD_FOLDER + _fileName);
            }
            catch (System.Exception ex)
            {
                errDescription = ex.Message;
            }
            return errDescription;
            
        } 
      
        /// <summary>
        /// This method is used to check the current user role 
        /// </summary>
        private bool IsElevated
        {
            get
            {
                // register and look for EnableLUA key value. this key exists in earlier platforms as well but doesn't contain any value
                String keyPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System";
                // The key is opened read-only; a missing key leaves retVal false, and the method
                // then returns true.
                RegistryKey writekey = Registry.LocalMachine.OpenSubKey(keyPath, false);
                bool retVal = false;
                try
                {
                    if (writekey != null)
                        retVal = (writekey.GetValue("EnableLUA") as System.Int32?).Equals(1);
                }
                catch
                {
                    // return an elevated user when some error happens
                    return true;
                }
                // Only this case can return false. For example, EnableLUA=1 with a non-admin user
                // gives false, while EnableLUA=0 gives true whatever the role.
                if (retVal) // key exists and EnableLUA is set to true
                {
                    WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    bool isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                    if (!isAdmin)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// This method is used to Install the downloaded Silverlight file
        /// </summary>
        /// <returns></returns>
        ErrorCode RunDownloadFile()
        {
            try
            {
                // Stored in _process so that RaiseCancelEvent can kill the installer while
                // WaitForExit blocks this call.
                Process process = _process = new Process();
                process.StartInfo = new ProcessStartInfo(Application.StartupPath + Properties.Settings.Default.DOWNLOAD_FOLDER + _fileName);
                process.StartInfo.Arguments = Properties.Settings.Default.SILVERLIGHT_INSTALL_PARAM;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                if(IsElevated)
                    process.StartInfo.Verb = System.Security.Permissions.PermissionState.Unrestricted.ToString();
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                // Standard error is drained before WaitForExit, so the child cannot block on a
                // full redirected pipe while this thread waits for it to exit.
                process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            catch (System.Exception)
            {
                // Any failure to start or wait, such as a missing installer file, is reported as
                // an installation error rather than thrown.
                return ErrorCode.Error_Installation;
            }
            return ErrorCode.Error_None;
        }
        /// <summary>
        /// This method will do download link and debugger executable configuration based on 32bit/64bit 
        /// </summary>
        private void ConfigureDownloadLink()
        {
            //Checking whether the silverlight 64 bit setup applies
            if (Silverlight64BitDetection())
            {
                DownloadLink = Properties.Settings.Default.SILVERLIGHT_64_DOWNLOAD_LINK;
                _fileName = Properties.Settings.Default.SILVERLIGHT_64_DOWNLOAD_FILENAME;
            }
            else
            {
                DownloadLink = Properties.Settings.Default.SILVERLIGHT_32_DOWNLOAD_LINK;
                _fileName = Properties.Settings.Default.SILVERLIGHT_32_DOWNLOAD_FILENAME;
            }
            // A list supplied through DebuggerExes is kept. Only a null or empty list is replaced
            // with one holding just the installer file name.
            if (_debuggerExes == null || _debuggerExes.Count == 0)
            {
                _debuggerExes = new List<string>();
                _debuggerExes.Add(_fileName);
            }
        }

        /// <summary>
        /// This method will install silverlight patch files
        /// </summary>
        /// <returns></returns>
        ErrorCode RunSilverlightPatch()
        {
            string errorMsg = string.Empty;

            //Get the Current directory
            string currentDirectory = Directory.GetCurrentDirectory();
            //Switch to the bin directory.
            SetCurrentDirectory(currentDirectory,BinDirectory);
            try
            {
                if (PluginCommon.CreateDirectories())
                    return ErrorCode.Error_Patch;

                //Delete the existing file
                if (!DeleteFileIfExists(Properties.Settings.Default.DBG_SETTING_FILENAME, out errorMsg))
                    return ErrorCode.Error_Patch;

                //Create the setting file
                if (!CreateSilverlightDebugSettingFile(Properties.Settings.Default.WHETHER_64_BITBROWSER_FILENAME, out errorMsg))
                    return ErrorCode.Error_Patch;

                //Run the helper command
                if (!KillProcess(Properties.Settings.Default.SLVHELPER_PROCESS_NAME, out errorMsg))
                    return ErrorCode.Error_Patch;
            }
            finally
            {
                //Make the default directory for the application.
                SetCurrentDirectory(BinDirectory,currentDirectory);
            }
            return ErrorCode.Error_None;
        }
        /// <summary>
        /// This method will create the silverlight debug settings file.
        /// </summary>
        /// <returns></returns>
        bool CreateSilverlightDebugSettingFile(string filename, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                // An existing file is left as it is and still counts as success.
                // FileMode.OpenOrCreate would otherwise write over the start of an older file
                // without truncating it.
                if (!File.Exists(filename))
                {
                    using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate))
                    {
                        byte[] writeBuffer = Encoding.Unicode.GetBytes(silverlight64BitDebugSettingsContents);
                        fs.Write(writeBuffer, 0, writeBuffer.Length);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// This method will delete file if exists.
        /// </summary>
        /// <returns></returns>
        bool DeleteFileIfExists(string filename, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                // A missing file counts as success, so the patch can be run again after an earlier
                // run.
                if(File.Exists(filename))
                    File.Delete(filename);
                return true;
            }
           catch (UnauthorizedAccessException ex)
            {
                errorMsg = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Update the UpdatePercentage to GUI
        /// </summary>
        private void updateClient(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage is forwarded as is, so handlers receive values from 0 to 100.
            if (_updatePercentageEvent != null)
                _updatePercentageEvent(e.ProgressPercentage);
        }
        //Notify silverlight download complete event to GUI.
        void downloadClient(object sender, AsyncCompletedEventArgs e)
        {
            if (_downloadFileCompletedEvent != null)
            {
                // The shared PluginCommon state is updated only when a completion handler is
                // subscribed. With no subscriber, BaseUrl and isConnected keep their earlier
                // values.
                PluginCommon.BaseUrl = PluginCommon.HandleSpecialCases(DownloadLink);
                // True only when the transfer finished with no error and was not cancelled.
                PluginCommon.isConnected = e.Error == null && !e.Cancelled;
                _downloadFileCompletedEvent();
            }
        }
        #endregion
        /// <summary>
        /// This method is used to check the installed is 64-bit or not
        /// </summary>
        /// <returns></returns>
        public bool Silverlight64BitDetection()
        {
            bool retVal = false;
            // On a 32-bit operating system the result is always false, so ConfigureDownloadLink
            // picks the 32-bit link.
            if (PluginCommon.Is64BitOperatingSystem())
            {
                const string keyname32Bit = "Software\\Microsoft\\NET Framework Setup\\NDP\\v4\\Client";
                const string keyname64Bit = "SOFTWARE\\Wow6432Node\\Microsoft\\.NETFramework\\v4.0.30319\\StartupHookSupport";
                try
                {
                    RegistryKey regkey32 = Registry.LocalMachine.OpenSubKey(keyname32Bit);
                    RegistryKey regkey64 = Registry.LocalMachine.OpenSubKey(keyname64Bit);
                    // Both keys must exist. If either is missing, or opening one throws, the
                    // result stays false.
                    if (regkey32 != null && regkey64 != null)
                    {
                        retVal = true;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return retVal;
        }

        /// <summary>
        /// This method is used for download the Silverllight installer from internet
        /// </summary>
        /// <returns></returns>
        public ErrorCode DownloadFileFromWeb()
        {
            // Must come before DownloadFile, which reads DownloadLink and _fileName.
            ConfigureDownloadLink();
            // Error_ConnectionLost here only means the download could not be started. Transfer
            // failures show up later in PluginCommon.isConnected.
            if (!string.IsNullOrEmpty(DownloadFile()))
                return ErrorCode.Error_ConnectionLost;
            return ErrorCode.Error_None;
        }
        /// <summary>
        /// This method is used to Install the installer 
        /// </summary>
        /// <returns></returns>
        public ErrorCode InstallDownloadFile()
        {
            return RunDownloadFile();
        }
        /// <summary>
        /// This method is used to install the patch
        /// </summary>
        /// <returns></returns>
        public ErrorCode InstallPatch()
        {
            ErrorCode retVal = ErrorCode.Error_None;
            try
            {
                // Exceptions that escape RunSilverlightPatch are mapped to Error_Patch, so callers
                // only ever get an error code.
                retVal = RunSilverlightPatch();
            }
            catch (System.Exception)
            {
                retVal = ErrorCode.Error_Patch;
            }
            return retVal;
        }
        #region Public Methods
        /// <summary>
        /// This method is used to raise the cancel event to terminate the stream for downloading.
        /// </summary>
        public void RaiseCancelEvent()
        {
            //Cancel the file download
            if (_webClient != null)
            {
                // An idle client is left as it is and not disposed.
                if (_webClient.IsBusy)
                {
                    _webClient.CancelAsync();
                    //Unsubscribe event 
                    _webClient.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(updateClient);
                    _webClient.DownloadFileCompleted -= new AsyncCompletedEventHandler(downloadClient);
                   //Dispose our resources 
                    _webClient.Dispose();
                    _webClient = null;
                }
            }

            //Kill installation downloadprocess
            if (_process != null)
            {
                if (!_process.HasExited)
                {
                    // Only a still-running installer is killed. After that, WaitForExit in
                    // RunDownloadFile returns and the install call finishes.
                    _process.Kill();
                }
            }
        }
        /// <summary>
        /// This method checks whether Flex/Silverlight installed or not.
        /// </summary>
        public bool IsInstalled()
        {
            try
            {
                // Both the core file and the settings file written by the patch must be present.
                // The paths are joined by concatenation, so the setting values carry any needed
                // separators.
                if (File.Exists(BinDirectory + Properties.Settings.Default.SILVERLIGHT64_CORE_FILE)
                    && File.Exists(BinDirectory + Properties.Settings.Default.WHETHER_64_BITBROWSER_FILENAME))
                    return true;
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
        /// <summary>
        /// This method sets the current directory and restores the given directory when the process exits
        /// </summary>
        private void SetCurrentDirectory(string restoreDirectory, string directory)
        {
            // An empty target, as BinDirectory gives on failure, leaves the current directory and
            // the handlers unchanged.
            if (string.IsNullOrEmpty(directory)) return;
            Process currentProcess = Process.GetCurrentProcess();
            // A new handler is added on each call, so each switch adds its own restore action.
            currentProcess.Exited += delegate
            {
                //Restore the default directory
                Directory.SetCurrentDirectory(restoreDirectory);
            };

            Directory.SetCurrentDirectory(directory);
        }
        /// <summary>
        /// This method is used to run the helper executable with the given command line
        /// </summary>
        bool KillProcess(string commandLine, out string errorMsg)
        {
            errorMsg = string.Empty;
            // Sets the bin directory again so the relative executable name in the settings
            // resolves there, whatever the caller did before.
            Directory.SetCurrentDirectory(this.BinDirectory);
            ProcessStartInfo psi = new ProcessStartInfo(Properties.Settings.Default.TASKIKILL_EXE_FILENAME)
            {
                Arguments = commandLine,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            try
            {
                // Standard output is read to the end before WaitForExit, then echoed to the
                // console.
                using (Process proc = Process.Start(psi))
                {
                    using (StreamReader reader = proc.StandardOutput)
                    {
                        string result = reader.ReadToEnd();
						Console.Write(result);
					}
                    proc.WaitForExit();
                    // Only exit code 0 counts as success. Any other code reports the CMD_VALIDATE
                    // setting text as the error.
                    if (proc.ExitCode == 0)
                        return true;
                    errorMsg = Properties.Settings.Default.CMD_VALIDATE;
                }
                return false;
            }
            catch (FileNotFoundException ex1)
            {
                errorMsg = ex1.Message;
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// This method is used to delete the downloaded installer file
        /// </summary>
        public bool DeleteFiles()
        {
            try
            {
                // Any exception, including an unset _fileName that gives a path to the folder
                // itself, is turned into a false result.
                File.Delete(Application.StartupPath + Properties.Settings.Default.DOWNLOAD_FOLDER + _fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion       
    }
}
