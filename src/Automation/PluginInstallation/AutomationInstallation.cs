/*
 * Downloads and installs a Silverlight or Flex plugin while this form shows progress, running the
 * work on a background thread started when the form is shown. implement picks the installer,
 * subscribes to its progress and completion callbacks and starts the download; on completion the
 * code installs the downloaded file, then the patch, and setInstallProgress reports each step.
 * Every outcome goes through ShowMessage, which shows a modal result dialog and then either
 * retries the failed step through ImplementBasedOnAction or closes the form. The cancel prompt on
 * the UI thread and the worker code coordinate through isMessageVisible and isCancel, on which
 * worker code busy-waits.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using Microsoft.Win32;
using System.Security.Permissions;

namespace Automation.PluginInstallation
{
    public partial class AutomationInstallation : Form
    {       
        #region Member Variables

        public int type;
        /// <summary>
        /// Set once in the constructor; it chooses the installer class and the step label wording.
        /// </summary>
        private InstallTech TechType;
        /// <summary>
        /// Null until implement runs; later methods assume it has been created.
        /// </summary>
        private Plugins.IPluginInstaller iInstallation;
        /// <summary>
        /// The last outcome: ShowMessage passes it to the result dialog, and ImplementBasedOnAction
        /// uses it to choose which step to retry.
        /// </summary>
        public ErrorCode errorCode = ErrorCode.Error_None;
        private Thread implInstallation = null;
        /// <summary>
        /// Volatile because worker code spins on it while the cancel prompt is open on the UI
        /// thread.
        /// </summary>
        private volatile bool isMessageVisible = false;
        /// <summary>
        /// Gates the cancel click; it becomes false once installation of the downloaded file
        /// begins.
        /// </summary>
        private bool isEnabled = true;
        private bool isCancel = false;
               

        #endregion

        /// <summary>
        /// Only stores the technology; the installer is created later, in implement on the worker
        /// thread.
        /// </summary>
        public AutomationInstallation(InstallTech iTech)
        {
            InitializeComponent();
            TechType = iTech;
        }

        public void implement()
        {

            // Any other technology returns here without starting a download, and nothing closes
            // the form.
            if (TechType == InstallTech.Silverlight)
                this.iInstallation = new Silverlightinstallation();
            else if (TechType == InstallTech.Flex)
                this.iInstallation = new Flexinstallation();
            else
                return;


            // If the user retries here, Error_UAC matches no case in ImplementBasedOnAction, so
            // control returns and the download below still starts.
            if (!PluginCommon.IsRunningAsAdministrator())
            {
                this.errorCode = ErrorCode.Error_UAC;
                ShowMessage();
            }

           // The handlers are subscribed before the download starts, so progress and completion
           // reports reach this form.
           this.iInstallation.OnUpdatePercentage += new UpdatePercentage(downloader_OnUpdatePercentage);
            this.iInstallation.OnDownloadFileCompleted += new DownloadFileCompleted(downloader_OnDownloadFileCompleted);
            // A download that could not start reports here; one that started reports through
            // downloader_OnDownloadFileCompleted, which may already have run.
            ErrorCode downloadCode = this.iInstallation.DownloadFileFromWeb();
            if (downloadCode != ErrorCode.Error_None)
            {
                this.errorCode = downloadCode;
                ShowMessage();
            }
        }

        private void ImplementDownloadFile()
        {
            try
            {
                // From here on, clicks on the cancel button are ignored.
                isEnabled = false;
                setInstallProgress(1);
                this.setCancelButton(false);
                this.errorCode = this.iInstallation.InstallDownloadFile();                

                // A failure shows the message, and a retry of Error_Installation calls this method
                // again.
                if (this.errorCode != ErrorCode.Error_None)
                {
                    ShowMessage();
                    return;
                }
                // The patch step runs only after the downloaded file has installed without error.
                ImplementPatchFile();
            }
            catch (ThreadAbortException) { }
            catch
            {
                // Any other exception becomes Error_Installation, so a retry reruns this method.
                // ThreadAbortException is swallowed because ShowMessage aborts the worker when the
                // form closes.
                this.errorCode = ErrorCode.Error_Installation;
                ShowMessage();
            }
        }

      
        private void setCancelButton(bool enabled)
        {
            // Marshals to the UI thread and also writes isEnabled, so the click handler sees the
            // same state as the button.
            this.Invoke(new MethodInvoker(delegate()
                                      {
                                          this.btnCancel.Enabled = isEnabled = enabled;
                                          this.btnCancel.ButtonEnabled = isEnabled = enabled;
                                      }));
        }

        private void ImplementPatchFile()
        {
            try
            {
           
                    // Step 2 shows 75% with the bar at 200 of 300; on success step 3 reports
                    // completion and shows the final message.
                    setInstallProgress(2);
                    this.setCancelButton(false);
                    this.errorCode = iInstallation.InstallPatch();

                    if (this.errorCode != ErrorCode.Error_None)
                    {
                        ShowMessage();
                        return;
                    }
                    setInstallProgress(3);
            }
            catch (ThreadAbortException) { }
            catch
            {
                this.errorCode = ErrorCode.Error_Patch;
                ShowMessage();
            }
        }

        /// <summary>
        /// Download progress fills only the first third of the 300-wide bar. For example, 60 sets
        /// the bar to 60 and the label to 20%. The value 100 is skipped, so the bar stays below 100
        /// until step 1 sets it to 100 and the label to 35%.
        /// </summary>
        private void downloader_OnUpdatePercentage(int percentage)
        {
            try
            {
                // Updates are dropped while the cancel prompt is open.
                if (!isMessageVisible)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        if (percentage != 100)
                        {
                            progressDownload.Value = percentage;
                            int per = percentage / 3;
                            lblDownloadLocation.Text = per.ToString() + "% Completed";
                        }                       
                    }));
                }
            }
            catch { }
        }

        private void downloader_OnDownloadFileCompleted()
        {
            // Busy-waits until the cancel prompt closes, so the isCancel check below sees the
            // user's answer.
            while (isMessageVisible)
            { }

            // isCancel is set as soon as the prompt opens and cleared before it closes on No, so a
            // download that finishes during the prompt installs only if the cancel was declined.
            if (!isCancel)
            {
                // Every ShowMessage call clears this flag through RemovePendingValues, so it must
                // be set again before completion for installation to proceed.
                if (PluginCommon.isConnected)
                {                  
                    ImplementDownloadFile();
                }
                else
                {
                    errorCode = ErrorCode.Error_ConnectionLost;
                    ShowMessage();
                }
            }          
        }

        /// <summary>
        /// Steps 0 to 3 map to a label, a percentage and a bar value; any other step leaves an
        /// empty label and zeros.
        /// </summary>
        private void setInstallProgress(int step)
        {
            try
            {
                // Every step except the final one waits while the cancel prompt is open.
                while (isMessageVisible && step != 3)
                { }

                string strStep = string.Empty;
                int percentage = 0, progressValue = 0;

                switch (step)
                {
                    case 0:
                        if (TechType == InstallTech.Silverlight)
                            strStep = "Downloading {0}";
                        else if (TechType == InstallTech.Flex)
                            strStep = "Downloading {0}";
                        break;
                    case 1:
                        if (TechType == InstallTech.Silverlight)
                            strStep = "Installing {0}";
                        else if (TechType == InstallTech.Flex)
                            strStep = "Configurating {0}";
                        percentage = 35;
                        progressValue = 100;
                        break;
                    case 2:
                        strStep = "Configurating Automation";
                        percentage = 75;
                        progressValue = 200;
                        break;
                    case 3:
                        strStep = "Installtion Completed Successfully.";
                        percentage = 100;
                        progressValue = 300;
                        break;

                }

                this.Invoke(new MethodInvoker(delegate()
                {
                    // Only the step 0 and step 1 strings contain the {0} placeholder, which
                    // receives the technology name.
                    lblInstalling.Text = string.Format(strStep, TechType.ToString());
                    progressDownload.Value = progressValue;
                    Application.DoEvents();
                    lblDownloadLocation.Text = percentage.ToString() + "% Completed";
                    Application.DoEvents();
                }));


                // Completion deletes the installer files, pauses for one second, and then reports
                // either a needed restart or success.
                if (step == 3)
                {
                    iInstallation.DeleteFiles();
                    Thread.Sleep(1000);
                    if (PluginCommon.isRestartRequired)
                        this.errorCode = ErrorCode.Error_Restart;
                    else
                        this.errorCode = ErrorCode.Error_None;
                    ShowMessage();
                }
            }
            catch { }
        }

        /// <summary>
        /// Show message to user when automation configuration is completed
        /// </summary>
        private void ShowMessage()
        {
            try
            {
                // Clearing the flags first means isRetryChosen afterwards reflects only the dialog
                // shown here.
                RemovePendingValues();
                this.Invoke(new MethodInvoker(delegate()
                {
                    // The form is hidden while the modal result dialog is open.
                    Opacity = 0;
                    FrmMessage fMsg = new FrmMessage(TechType, errorCode);
                    fMsg.TopMost = true;
                    fMsg.ShowDialog();
                }));

                if (PluginCommon.isRetryChosen)
                {
                    this.Invoke(new MethodInvoker(
                        delegate() { Opacity = 100; }));
                    Application.DoEvents();
                    // The retry runs on the calling thread, which is the UI thread when the cancel
                    // handler triggered this message.
                    ImplementBasedOnAction();
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        // When the user does not retry, the worker is aborted before the form
                        // closes.
                        if (implInstallation != null && implInstallation.IsAlive)
                        {
                            implInstallation.Abort();
                            implInstallation = null;
                        }
                        Close();
                    }));
                }

            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Perform operation based on result status
        /// </summary>
        private void ImplementBasedOnAction()
        {
            // Only these three codes lead to a retry; any other code returns without further work.
            switch (errorCode)
            {
                case ErrorCode.Error_ConnectionLost:
                    // Resets the display to the download step and restarts the download; the
                    // completion callback then continues as it did on the first attempt.
                    setInstallProgress(0);
                    ErrorCode downloadCode = iInstallation.DownloadFileFromWeb();
                    if (downloadCode != ErrorCode.Error_None)
                    {
                        errorCode = downloadCode;
                        ShowMessage();
                    }
                    break;
                case ErrorCode.Error_Installation:
                    ImplementDownloadFile();
                    break;
                case ErrorCode.Error_Patch:
                    ImplementPatchFile();
                    break;
            }
        }

        /// <summary>
        /// Remove all pending values
        /// </summary>
        private void RemovePendingValues()
        {
            PluginCommon.isRetryChosen = false;
            PluginCommon.isConnected = false;
        }

        /// <summary>
        /// Runs on the UI thread.
        /// </summary>
        private void btnCancel_OnButtonClick(object sender, EventArgs e)
        {
            if (isEnabled)
            {
                string msg = "Do you want to cancel Automation Installation ?";

                // Both flags are set before the prompt opens, so progress updates pause and a
                // download that completes in the meantime waits.
                isMessageVisible = true;
                isCancel = true;

                DialogResult rs = MessageBox.Show(msg, "Automation Installation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                isCancel = DialogResult.Yes == rs;
                isMessageVisible = false;

                if (DialogResult.Yes == rs)
                {
                    if (iInstallation != null)
                        iInstallation.RaiseCancelEvent();
                    errorCode = ErrorCode.Error_Aborted;
                    ShowMessage();

                    // Choosing retry on the aborted message clears isCancel, so a completion that
                    // arrives later still installs.
                    if (PluginCommon.isRetryChosen)
                    {
                        isCancel = false;
                    }
                }
                else
                {
                    isCancel = false;
                }
            }
        }

        private void AutomationInstallation_Shown(object sender, EventArgs e)
        {
            // The whole sequence runs off the UI thread, and all display changes go through
            // Invoke.
            implInstallation = new Thread(new ThreadStart(implThread));
            implInstallation.Start();

        }

        private void InstallerForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer's heading text with a title for the selected technology, then
            // shows step 0 before the worker exists.
            this.Text = lblPercentage.Text = string.Concat(TechType, " Download & Install");
            setInstallProgress(0);
        }

        private void InstallerForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void implThread()
        {
            implement();
        }
    }
}
