/*
 * Downloads two player installers, runs them silently, then places a trust file and a debugger
 * config file in the user's profile, and checks whether the expected build is present.
 * DownloadFileFromWeb calls InitializeFlashExe to choose the installer names and first link, and
 * StartDownload begins an asynchronous WebClient download. The completion handler chains the
 * second file and then raises OnDownloadFileCompleted, while the progress handler maps each file
 * onto half of a 0 to 100 bar. InstallDownloadFile then runs every DebuggerExes entry in order,
 * InstallPatch writes the trust and config files and renames installer logs, and DeleteFiles
 * removes the downloads. _flashInstallerExe names the file currently being handled and is shared
 * by all these steps, so they must run in that order; RaiseCancelEvent stops whichever download or
 * installer is running.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using Plugins;
using ProcessMemoryTools;

namespace Automation.PluginInstallation
{
    /// <summary>
    /// One instance holds the state of one install run: DownloadLink, DebuggerExes and
    /// _flashInstallerExe are rewritten as the steps proceed.
    /// </summary>
    public class Flexinstallation : IPluginInstaller
    {
        #region Data members

        //Variable to refer DLL function
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetGetConnection", SetLastError = true)]
        public static extern int WNetGetConnection(
          [MarshalAs(UnmanagedType.LPTStr)]
        string localName,
          [MarshalAs(UnmanagedType.LPTStr)]
        StringBuilder remoteName,
          ref int length
        );

        /// <summary>
        /// Multicast backing delegate; it stays null until a handler subscribes, so it is checked
        /// before each call.
        /// </summary>
        private UpdatePercentage _updatePercentage;
        /// <summary>
        /// Called once, after the last download finishes, fails or is cancelled; with no subscriber
        /// the shared PluginCommon status is not set either.
        /// </summary>
        private DownloadFileCompleted _downloadFileCompletedHandler;

        /// <summary>
        /// Bare file name of the installer being downloaded or run, always resolved against
        /// Application.StartupPath.
        /// </summary>
        private string _flashInstallerExe;
        /// <summary>
        /// Format template with one placeholder; WriteConfigFile fills {0} with a folder, so the
        /// trace output file is written into that folder.
        /// </summary>
        private string _patchContent;
        /// <summary>
        /// Manifest resource names are this prefix followed by an entry of _filesInResource.
        /// </summary>
        private string _assemblyRawPath;
        /// <summary>
        /// Each name is both the resource suffix and the file name written to the trust folder.
        /// </summary>
        private string[] _filesInResource;
        private string _configFileName;
        /// <summary>
        /// Roaming application-data folder; it is the fallback when the profile is not on a network
        /// drive, and the trust files are always written under it.
        /// </summary>
        private string _currentUserLocalApplicationPath;
        private string _flashTrustPath;
        /// <summary>
        /// Hotfix ID that IsFlashWin8UpdaterInstalled looks up through WMI on Windows 8 and Server
        /// 2012.
        /// </summary>
        private string _flashPlayerWin8Version;
        private string _flashInstallerDbgErrorLogPath;
        /// <summary>
        /// Log name searched for by RenameInstallerLogs and used in the file name built by
        /// RenamePlayerInstallerLog.
        /// </summary>
        private string _flashInstallerDbgName;
        /// <summary>
        /// Both rename methods move matching logs to this name in the same folder.
        /// </summary>
        private string _flInstErrFileNameAfterRename;

        #endregion

        #region Events
        //Create an event to update Percentage in UI
        public event UpdatePercentage OnUpdatePercentage
        {
            // Combining onto a null delegate yields the added handler, so the field needs no
            // initial value.
            add { _updatePercentage += value; }
            remove { _updatePercentage -= value; }
        }

        //Create and event to Download File Completed
        public event DownloadFileCompleted OnDownloadFileCompleted
        {
            add { _downloadFileCompletedHandler += value; }
            remove { _downloadFileCompletedHandler -= value; }
        }


        #endregion

        #region CommonVariables

        //debugger exe files.. 
        //will check with any of the executable that matches the name from list
        public List<string> DebuggerExes { get; set; }
        //Downloadable link
        public string DownloadLink { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only fixed paths and names; DebuggerExes and DownloadLink stay null until a caller
        /// or InitializeFlashExe sets them.
        /// </summary>
        public Flexinstallation()
        {
            //The patch writes the debugger's config file into the user's application-data folder
            //and the trust files, embedded below _assemblyRawPath, into Flash Player's trust
            //folder below it. Each value carries its own leading separator.
            _currentUserLocalApplicationPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _flashTrustPath = @"\Macromedia\Flash Player\#Security\FlashPlayerTrust";
            _configFileName = @"\mm.cfg";
            // Example: with {0} as D:\Data the third line becomes
            // TraceOutputFileName=D:\Data\flashlog.txt; each line ends in CRLF.
            _patchContent = "ErrorReportingEnable=1\r\nTraceOutputFileEnable=1\r\nTraceOutputFileName={0}\\flashlog.txt\r\n";
            _assemblyRawPath = "Automation.PluginInstallation.FlashPlayerTrust.";
            // A name added here needs a matching embedded resource, or InstallPatchFile gets no
            // stream and returns Error_Patch.
            _filesInResource = new string[] { "AutomationTrust.cfg" };
            //Flash Player update for Windows 8 and Server 2012
            _flashPlayerWin8Version = "KB3214628";
            //The installer's debug log below local application data, and its name once renamed
            _flashInstallerDbgErrorLogPath = @"\Macromedia\Flash Player";
            _flashInstallerDbgName = "FlashInstall.log";
            // Same folder, new name, so the log is kept but no longer matches
            // _flashInstallerDbgName.
            _flInstErrFileNameAfterRename = "FlashInstall.old.log";
        }

        #endregion

        #region DownloadFileFromWeb

        //Download file from web
        private string StartDownload()
        {

            string _log = string.Empty;

            // A null or malformed DownloadLink makes the Uri constructor throw, which lands in the
            // catch and returns the message.
            try
            {
                // A new client each call; the completion handler calls this method again for the
                // second file and replaces the stored client.
                _webClient = new WebClient();
                Uri _uri = new Uri(DownloadLink);

                //Events to handle download file completed and progress
                _webClient.DownloadProgressChanged += _wc_DownloadProgressChanged;
                _webClient.DownloadFileCompleted += _wc_DownloadFileCompleted;
                // Returns at once; progress and completion arrive later through the two handlers
                // attached above, and the file is written next to the executable.
                _webClient.DownloadFileAsync(_uri, Application.StartupPath + "\\" + _flashInstallerExe);
                // An empty string means the download started, not that it finished.
                return _log;
            }
            catch (Exception ex)
            {
                // Only the exception text comes back.
                _log = ex.Message;
            }

            return _log;
        }
        

        /// <summary>
        /// Kept so RaiseCancelEvent can reach the running download; set to null once cancelled.
        /// </summary>
        WebClient _webClient;

        //Process type
        //required to cancel the download process
        Process _process;

        #endregion

        //To call from UI when cancel called
        public void RaiseCancelEvent()
        {
            // After this runs, _webClient is null.
            if (_webClient != null)
            {
                // CancelAsync ends the download with Cancelled set, which the completion handler
                // routes to the final event instead of the next file.
                if (_webClient.IsBusy)
                {
                    _webClient.CancelAsync();
                }
                _webClient = null;
            }

            // _process is set only by RunFlashInstaller and keeps its value after exit, so
            // HasExited is checked before Kill.
            if (_process != null)
            {
                if (!_process.HasExited)
                {
                    _process.Kill();
                }
            }
        }


        /// <summary>
        /// Returns the roaming application-data path in UNC form when the user profile sits on a
        /// mapped network drive, or an empty string otherwise.
        /// </summary>
        private string GetCurrentUserNetworkDrive()
        {
            StringBuilder sb;
            string _serverPath = string.Empty;
            // Only the root of this path matters, e.g. "H:\" for a profile on drive H.
            string _userProfilePath = Environment.ExpandEnvironmentVariables("%UserProfile%");

            System.IO.DriveInfo[] _dvInfos = System.IO.DriveInfo.GetDrives();

            foreach (System.IO.DriveInfo info in _dvInfos)
            {
                // A drive qualifies only when its root equals the profile's root and it is a
                // network drive.
                if (info.Name.Equals(Path.GetPathRoot(_userProfilePath)) 
                    && info.DriveType.Equals(System.IO.DriveType.Network))
                {
                    // The length starts at the buffer capacity; WNetGetConnection reads it as the
                    // buffer size and may write a needed size back.
                    sb = new StringBuilder(255);
                    int length = sb.Capacity;
                    // "H:\" with backslashes removed becomes "H:", the local device name form the
                    // function takes.
                    WNetGetConnection(info.Name.Replace("\\", ""), sb, ref length);
                    // Example: H:\ mapped to \\srv\home with %Appdata% H:\Data\Roaming; the name
                    // length is 3, Substring(2) gives \Data\Roaming, so the result is
                    // \\srv\home\Data\Roaming.
                    _serverPath = sb + Environment.ExpandEnvironmentVariables(@"%Appdata%").Substring(info.Name.Length - 1);
                    // When the path ends with the decoded value, exactly one final character is
                    // removed.
                    if (_serverPath.EndsWith(ProcessMemoryHelper.DecodeConfigString(2310)))
                        _serverPath = _serverPath.Substring(0, _serverPath.Length - 1);
                    // Only the first matching drive is used.
                    break;
                }
            }
            // An empty result makes WriteConfigFile fall back to _currentUserLocalApplicationPath.
            return _serverPath;
        }

        //Completed handler for download file completed event
        private void _wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            //Based on an Array index value, once debugger/plug-in files are downloaded.
            //plug-in files will be downloaded and install. A failed or cancelled download
            //ends here and is reported.
            if (DebuggerExes.IndexOf(_flashInstallerExe) != 1 && e.Error == null && !e.Cancelled)
            {
                //download File URL to download plug-in.
                string firstDownloadLink = DownloadLink;
                // On the first completion _flashInstallerExe is DebuggerExes[0], index 0, so this
                // branch runs; it then names DebuggerExes[1], index 1, so the second completion
                // takes the else branch and raises the final event.
                DownloadLink = "http://download.macromedia.com/" + DebuggerExes[1];
                //Initialize _flashInstallerExe with next list index value... to download and install 
                _flashInstallerExe = DebuggerExes[1];
                //start download
                StartDownload();
                //A retry starts again with the first file, from its own link
                DownloadLink = firstDownloadLink;
            }
            else
            {
                //raise event to close the form once installation finish
                if (_downloadFileCompletedHandler != null)
                {
                    // Both shared values are set before the handler runs so the subscriber can
                    // read them; isConnected is true only when the last download neither failed
                    // nor was cancelled.
                    PluginCommon._Msg = PluginCommon.GetMsgCode("11276473450913186");
                    PluginCommon.isConnected = e.Error == null && !e.Cancelled;
                    _downloadFileCompletedHandler();
                }
            }
        }

        //Progress change handler.. to update the download progress
        private void _wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            int _percentageDownload = 0;
            // The first file fills 0 to 50 and the second 50 to 100: 60% of the first shows 30,
            // and 60% of the second shows 50 + 30 = 80, with integer division.
            if (DebuggerExes.IndexOf(_flashInstallerExe) != 1)
            {
                _percentageDownload = e.ProgressPercentage / 2;
            }
            else
            {
                _percentageDownload = 50 + (e.ProgressPercentage / 2);
            }

            // Without subscribers the progress is dropped.
            if (_updatePercentage != null)
                _updatePercentage(_percentageDownload);
        }

        #region Flashplayer InstallSettings

        //Start the process to install the downloaded Debugger/plug-in
        private ErrorCode RunFlashInstaller()
        {
            string result = string.Empty;
            try
            {
                // Stored in _process so RaiseCancelEvent can kill the installer while it runs.
                _process = new Process();
                // The extension is lowercased first, so ".MSI" also goes through msiexec.
                if (Path.GetExtension(_flashInstallerExe).ToLower().Equals(".msi"))
                {
                    _process.StartInfo = new ProcessStartInfo();
                    _process.StartInfo.FileName = "msiexec";
                    // Silent per-machine install; the quotes keep a StartupPath with spaces as one
                    // argument.
                    _process.StartInfo.Arguments = @"/qn ALLUSERS=1 /i " + "\"" + Application.StartupPath + @"\" + _flashInstallerExe + "\"";
                }
                else
                {
                    // Other installers start directly with the "-install" switch.
                    _process.StartInfo = new ProcessStartInfo(Application.StartupPath + @"\" + _flashInstallerExe);
                    _process.StartInfo.Arguments = @"-install";
                }
                _process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (PluginCommon.IsRunningAsAdministrator())
                    _process.StartInfo.Verb = "runas";

                // Shell execute must be off for standard error to be redirected.
                _process.StartInfo.UseShellExecute = false;
                _process.StartInfo.RedirectStandardError = true;
                _process.StartInfo.CreateNoWindow = true;
                _process.Start();
                // Standard error is read to the end before WaitForExit so a full pipe cannot block
                // the installer; the text is discarded.
                _process.StandardError.ReadToEnd();
                _process.WaitForExit();
                int exitCode = _process.ExitCode;
                // Both exit codes count as success that needs a reboot, recorded in
                // PluginCommon.isRestartRequired.
                if (exitCode == 3010 || exitCode == 2359302)
                {
                    //Reboot required...
                    PluginCommon.isRestartRequired = true;
                    return ErrorCode.Error_None;
                }
                else if (exitCode != 0)
                    return ErrorCode.Error_Installation;

                return ErrorCode.Error_None;
            }
            catch (System.ComponentModel.Win32Exception _win32Ex)
            {
                // A Win32Exception from Start with native code 740 maps to Error_UAC; every other
                // failure maps to Error_Installation.
                if (_win32Ex.NativeErrorCode == 740)
                    return ErrorCode.Error_UAC;

                return ErrorCode.Error_Installation;
            }
            catch (Exception)
            {
                return ErrorCode.Error_Installation;
            }

        }

        #endregion

        #region ConfigPatchSettings

        //Writes the debugger's config file at configFilePath
        private ErrorCode WriteConfigFile(string configFilePath)
        {
            try
            {
                // Deleting first makes AppendAllText create a new file, so the content is written
                // exactly once.
                string content = string.Empty;
                //Delete if file already exists
                if (File.Exists(configFilePath))
                    File.Delete(configFilePath);

                //Sleep needed to get updated File from patch installer
                Thread.Sleep(50);
                // The network UNC form, when found, takes precedence over the local roaming path.
                string path = GetCurrentUserNetworkDrive();
                path = string.IsNullOrEmpty(path) ? _currentUserLocalApplicationPath : path;

                // The trust folder path is the {0} of _patchContent, so the trace log is written
                // into the trust folder.
                content = string.Format(_patchContent, path + ProcessMemoryHelper.DecodeConfigString(2680) + _flashTrustPath);
                File.AppendAllText(configFilePath, content, System.Text.Encoding.UTF8);
                return ErrorCode.Error_None;
            }
            catch (Exception)
            {
                // Any delete, lookup or write failure maps to Error_Patch.
                return ErrorCode.Error_Patch;
            }
        }

        #endregion

        #region ExeNameSetting
        //For Vista, 7 and 2008
        //we need to install debugger plugin
        //and plug-in player based on the OS.
        private void InitializeFlashExe()
        {
            // A list supplied by the caller is kept as it is; only its first entry is chosen
            // below.
            if (DebuggerExes == null || DebuggerExes.Count == 0)
            {
                PluginCommon.OsEnums _os = PluginCommon.GetOs();
                // On Windows 8 and Server 2012 the first entry and its archive link depend on OS
                // bitness, and the second entry is fixed.
                if (_os == PluginCommon.OsEnums.Windows8 || _os == PluginCommon.OsEnums.WindowsServer2012)
                {
                    if (PluginCommon.Is64BitOperatingSystem())
                    {
                        DownloadLink = "http://download.macromedia.com/flashplayer_for_win_8_10_864.zip";
                        _flashInstallerExe = "install_flash_player_ax_x64.exe";
                    }
                    else
                    {
                        DownloadLink = "http://download.macromedia.com/flashplayer_for_win_8_10_860.zip";
                        _flashInstallerExe = "install_flash_player_ax.exe";
                    }
                    // Order matters: index 0 downloads from DownloadLink, index 1 from the fixed
                    // base link, and InstallDownloadFile runs them in this same order.
                    DebuggerExes = new List<string>();
                    DebuggerExes.Add(_flashInstallerExe);
                    DebuggerExes.Add("FlashPlayerPlugin_24_0_0_194.exe");
                }
                else
                {
                    DebuggerExes = new List<string>();
                    DebuggerExes.Add("flashplayer_24_sa_debug.exe");
                    DebuggerExes.Add("flashplayer_24_sa.exe");
                    DownloadLink = "http://download.macromedia.com/" + DebuggerExes[0];
                }
            }
            // Always resets to the first entry, so a repeated call starts again from the first
            // file.
            _flashInstallerExe = DebuggerExes[0];
        }

        #endregion

        #region Property
        //To Install Patch
        private ErrorCode InstallPatchFile()
        {
            try
            {
                // CreateDirectory also creates any missing parent folders; the trust folder is
                // always under the roaming path, never the network path.
                if (!System.IO.Directory.Exists(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3258) + _flashTrustPath))
                    System.IO.Directory.CreateDirectory(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3264) + _flashTrustPath);

                // The first file that fails stops the loop with Error_Patch, leaving earlier files
                // in place.
                foreach (var rec in _filesInResource)
                {
                    try
                    {
                        // A missing resource gives no stream, and the access of Length then throws
                        // into the inner catch.
                        using (Stream _stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_assemblyRawPath + rec))
                        {
                            //Delete the existing files, if any before patch..
                            if (File.Exists(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3270) + _flashTrustPath + "\\" + rec))
                                File.Delete(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3282) + _flashTrustPath + "\\" + rec);

                            // The whole resource is buffered in memory and written under the same
                            // name it has in _filesInResource.
                            byte[] _fileData = new byte[_stream.Length];
                            _stream.Read(_fileData, 0, _fileData.Length);
                            File.WriteAllBytes(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3294) + _flashTrustPath + "\\" + rec, _fileData);
                        }
                    }
                    catch
                    {
                        //log file cannot be added..
                        return ErrorCode.Error_Patch;
                    }
                }

            }
            catch
            {
                //log folder cannot be added..
                //issue with user permission
                return ErrorCode.Error_Patch;
            }

            return ErrorCode.Error_None;
        }
        #endregion


        #region PublicMethods


        //Download file from Web..
        public ErrorCode DownloadFileFromWeb()
        {
            // Must run first, since it sets DownloadLink and _flashInstallerExe, which
            // StartDownload reads.
            InitializeFlashExe();
            StartDownload();

            // Success here only means the download was started; the outcome arrives through
            // OnDownloadFileCompleted.
            return ErrorCode.Error_None;
        }

        //Install downloaded Debugger/plug-in fiels...
        public ErrorCode InstallDownloadFile()
        {
            // An empty list runs nothing and returns Error_None.
            ErrorCode errCode = ErrorCode.Error_None;
            foreach (string _downloadFile in DebuggerExes)
            {
                // RunFlashInstaller reads the shared field, so it is set before each call.
                _flashInstallerExe = _downloadFile;
                errCode = RunFlashInstaller();
                // The first failing installer stops the loop and its code is returned; a
                // reboot-required result counts as success and the loop continues.
                if (errCode != ErrorCode.Error_None)
                    break;
            }

            return errCode;
        }

        //Install Patch
        public ErrorCode InstallPatch()
        {
            ErrorCode errCode = ErrorCode.Error_None;
            try
            {
                // Trust files come first; if they fail, no config file is written.
                if (InstallPatchFile() != ErrorCode.Error_None)
                    return ErrorCode.Error_Patch;
                // The returned code reflects only the config write, since both rename methods
                // swallow their own errors.
                errCode = WriteConfigFile(_currentUserLocalApplicationPath + ProcessMemoryHelper.DecodeConfigString(3306) + _configFileName);
                RenameInstallerLogs();
                RenamePlayerInstallerLog();
            }
            catch (Exception)
            {
                errCode = ErrorCode.Error_Patch;
            }

            return errCode;
        }

        //Delete downloaded files after installed
        public bool DeleteFiles()
        {
            // File.Delete does not throw for a missing file, so only files that exist but cannot
            // be removed make this return false, and earlier files stay deleted.
            try
            {
                //Delete downloaded debugger exe files
                foreach (string _debuggerFile in DebuggerExes)
                    File.Delete(Application.StartupPath + @"\" + _debuggerFile);

                return true;
            }
            catch
            {
                return false;
            }
        }

        //Check Flash player is installed
        public bool IsInstalled()
        {
            bool _installed = false;

            try
            {
                bool _pluginInstallSts;

                string windowsFolder = Environment.ExpandEnvironmentVariables(@"%windir%");
                string flashPlayerAppName = "FlashPlayerApp.exe";
                // On 64-bit Windows the 32-bit system folder SysWOW64 is checked, otherwise
                // System32.
                string flashPlayerAppPath = windowsFolder + (PluginCommon.Is64BitOperatingSystem() ? @"\SysWOW64\" : @"\System32\") + flashPlayerAppName;

                //Fisrt Check with exe exists or not
                //if not do not proceed further.
                if (File.Exists(flashPlayerAppPath))
                {
                    // This result is passed to the IE check and also counts on its own, so on
                    // other systems either registry check is enough.
                    _pluginInstallSts = IsFlashPluginDebuggerPlayerInstalled();
                    //Check with IE Play with Win7/2008, else with win8 UpdateInstaller
                    if (IsIeFlashPlayerInstalled(_pluginInstallSts) || _pluginInstallSts)
                        _installed = true;
                }
            }
            catch (Exception)
            {
                _installed = false;
            }

            return _installed;
        }

        public bool IsIeFlashPlayerInstalled(bool _pluginInstall)
        {
            try
            {
                PluginCommon.OsEnums _os = PluginCommon.GetOs();
                // On Windows 8 and Server 2012 this is true only when the hotfix is found and
                // _pluginInstall is true.
                if (_os == PluginCommon.OsEnums.Windows8 || _os == PluginCommon.OsEnums.WindowsServer2012)
                    return !IsFlashWin8UpdaterInstalled() ? false : _pluginInstall;
                else
                    return IsFlashIEDebuggerPlayerInstalled();
            }
            catch
            {
                return false;
            }
        }

        //Debugger plugin for IE 
        public bool IsFlashIEDebuggerPlayerInstalled()
        {
            // ProductVersion under this HKLM key must equal one exact build string; another
            // version, a missing value or any error gives false.
            string _productRegKey = @"SOFTWARE\{2099D8A7-8F3B-4726-A883-4A1462D7D8E9}";
            string _valueName = "ProductVersion";
            bool _isInstalled = false;

            try
            {
                object _productversion = PluginCommon.GetRegistryKeyValue(Registry.LocalMachine, _productRegKey, _valueName);

                if (_productversion != null)
                {
                    if (_productversion.ToString().Equals("24.0.0.194"))
                        _isInstalled = true;
                }
            }
            catch (Exception)
            {
            }
            return _isInstalled;
        }

        //Plug-in player for Iron,Chrome,Firefox,Opera
        public bool IsFlashPluginDebuggerPlayerInstalled()
        {
            // Same exact-version test as the IE check, but against the uninstall entry under
            // WOW6432Node.
            string _productRegKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{2099D8A7-8F3B-4726-A883-4A1462D7D8E9}";
            string _valueName = "ProductVersion";
            bool _isInstalled = false;
            try
            {
                object _productversion = PluginCommon.GetRegistryKeyValue(Registry.LocalMachine, _productRegKey, _valueName);

                if (_productversion != null)
                {
                    if (_productversion.ToString().Equals("24.0.0.194"))
                        _isInstalled = true;
                }
            }
            catch (Exception)
            {
            }
            return _isInstalled;
        }

        //For Win8 & 2012, check WindowsUpdater Success
        public bool IsFlashWin8UpdaterInstalled()
        {
            // Delegates to the WMI lookup using the ID stored in the constructor.
            return GetWindowsUpdatebyHotFixID(_flashPlayerWin8Version);
        }

        // HotFixID is the hotfix id of the update that you want to check
        // Ex: HotFixID = KB2975061
        public bool GetWindowsUpdatebyHotFixID(string HotFixID)
        {
            try
            {
                // Backslashes and single quotes are escaped so the ID stays inside the WQL string
                // literal; null becomes empty.
                string escapedHotFixID = (HotFixID ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");

                //Query system for Operating System information
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_QuickFixEngineering where HotFixID='" + escapedHotFixID + "'");

                // Any property of a returned row whose value equals the ID, ignoring case, counts
                // as a match.
                foreach (ManagementObject hotfix in searcher.Get())
                {
                    foreach (PropertyData p in hotfix.Properties)
                    {
                        //look for specific hotfix "KB123123
                        if (p.Value != null && p.Value.ToString().ToLower().Equals(HotFixID.ToLower()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
                //to handle any error during WMI search...
            }
            // No match or any WMI error gives false.
            return false;
        }

        #endregion

        #region PluginConfiguration

        //After Plugin Installation
        private void RenameInstallerLogs()
        {
            try
            {
                // Uses local, not roaming, application data.
                string localSettingsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (!string.IsNullOrEmpty(localSettingsPath))
                {
                    string rootFolderWithFlashPlayerPluginFiles = localSettingsPath + _flashInstallerDbgErrorLogPath;
                    DirectoryInfo flashDebuggerRootFolder = new DirectoryInfo(rootFolderWithFlashPlayerPluginFiles);
                    // Searches every subfolder for logs with the installer log name.
                    FileInfo[] allFlashPlayerLogFiles = flashDebuggerRootFolder.GetFiles(_flashInstallerDbgName,
                        System.IO.SearchOption.AllDirectories);
                    foreach (FileInfo _file in allFlashPlayerLogFiles)
                    {
                        string newErrFileName = _file.DirectoryName + @"\" + _flInstErrFileNameAfterRename;
                        // File.Move throws when the target name already exists, and the outer
                        // catch then ends the loop silently.
                        File.Move(_file.FullName, newErrFileName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        //Installer Log File config..
        private void RenamePlayerInstallerLog()
        {
            try
            {
                // With no arguments, string.Format only processes braces in the decoded value and
                // returns the registry key path.
                string folderPath = string.Format(ProcessMemoryHelper.DecodeConfigString(3774));
                // Opened read-only; a missing key gives null and nothing is renamed.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(folderPath, false);
                if (regKey != null)
                {
                    // The key's default value is read as a file path whose version and folder name
                    // the log.
                    object flashPlayerVersionFilePath = regKey.GetValue("");
                    if (flashPlayerVersionFilePath != null)
                    {
                        string _flVersion = FileVersionInfo.GetVersionInfo(flashPlayerVersionFilePath.ToString()).FileVersion;
                        if (!string.IsNullOrEmpty(_flVersion))
                        {
                            string assemblyDir = Path.GetDirectoryName(flashPlayerVersionFilePath.ToString());
                            string filePathFrom = Path.Combine(assemblyDir, _flVersion + ProcessMemoryHelper.DecodeConfigString(3902) + _flashInstallerDbgName);
                            string filePathTo = Path.Combine(assemblyDir, _flVersion + ProcessMemoryHelper.DecodeConfigString(3932) + _flInstErrFileNameAfterRename);
                            // Without the versioned log nothing is moved.
                            if (File.Exists(filePathFrom))
                            {
                                File.Move(filePathFrom, filePathTo);
                            }
                        }
                    }
                    regKey.Close();
                }
            }
            catch (Exception)
            {
            }
        }


        #endregion
    }
}
