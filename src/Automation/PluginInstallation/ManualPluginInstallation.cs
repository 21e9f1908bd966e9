/*
 * Installs one automation technology and reports the result as the program's exit code. Opened
 * with no argument, the form shows the four technologies as radio buttons. On Load and after each
 * install, their text is replaced with the installed state. The Install button copies the checked
 * technology into installTech and runs StartPluginInstallation. Opened with a technology,
 * StartPluginInstallation can be called without ever showing the form. Silverlight and Flex go
 * through AutomationInstallation's dialog; every other value goes through
 * BrowserExtensionInstaller and then a FrmMessage.
 */
using System;
using System.Windows.Forms;
using Automation.PluginLauncher;
using ExtensionInstallation;
using InstallSteps;

namespace Automation.PluginInstallation
{
    /// <summary>
    /// The launcher's own window lists the plug-ins and extensions with whether each is installed
    /// now, and installs the chosen one. Started with a technology, it installs that one only.
    /// </summary>
    public class ManualPluginInstallation : Form
    {
        /// <summary>
        /// The technologies in the order the window lists them.
        /// </summary>
        private static readonly InstallTech[] technologies = { InstallTech.Silverlight, InstallTech.Flex, InstallTech.Chrome, InstallTech.Firefox };

        private Label lblTitle;
        private AAPanel pnlInner;
        /// <summary>
        /// Radio button i stands for technologies[i]. ShowStates and btnInstall_Click both rely on
        /// this shared index, so reordering technologies also reorders the buttons.
        /// </summary>
        private RadioButton[] rdoTechnologies;
        private AACommandButton btnInstall;
        private AACommandButton btnClose;
        /// <summary>
        /// Only the second constructor or btnInstall_Click sets this. Until then it stays None, and
        /// StartPluginInstallation would send None down the browser-extension branch.
        /// </summary>
        private InstallTech installTech = InstallTech.None;

        /// <summary>
        /// Opens the window; the technology is chosen in it.
        /// </summary>
        public ManualPluginInstallation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the technology that StartPluginInstallation installs.
        /// </summary>
        /// <param name="installTech">The technology to install.</param>
        public ManualPluginInstallation(InstallTech installTech) : this()
        {
            this.installTech = installTech;
        }

        /// <summary>
        /// Installs the technology and sets the program's exit code to the result. Silverlight and
        /// Flex go through the progress window, which shows the result itself; a browser
        /// extension is installed here and its result shown.
        /// </summary>
        public void StartPluginInstallation()
        {
            ErrorCode errorCode;
            if (installTech == InstallTech.Silverlight || installTech == InstallTech.Flex)
            {
                // ShowDialog blocks until the progress window closes. Its errorCode is read before
                // the using block disposes it.
                using (AutomationInstallation automationInstallation = new AutomationInstallation(installTech))
                {
                    automationInstallation.ShowDialog();
                    errorCode = automationInstallation.errorCode;
                }
            }
            else
            {
                // The browser branch runs the install step itself. It then shows the result in a
                // modal FrmMessage, because no progress window is there to show it.
                IInstallStep installStep = new BrowserExtensionInstaller(installTech);
                errorCode = installStep.Execute();
                using (FrmMessage message = new FrmMessage(installTech, errorCode))
                {
                    message.ShowDialog();
                }
            }
            // Every call overwrites ExitCode, so in the window only the last install counts. The
            // tests expect Error_None to give 0.
            Program.ExitCode = (int)errorCode;
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label();
            pnlInner = new AAPanel();
            btnInstall = new AACommandButton();
            btnClose = new AACommandButton();
            rdoTechnologies = new RadioButton[technologies.Length];
            pnlInner.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(51)))), ((int)(((byte)(8)))));
            lblTitle.Location = new System.Drawing.Point(10, 9);
            lblTitle.Name = "lblTitle";
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Automation Plug-ins";
            // 
            // rdoTechnologies, one a technology, the first chosen
            // 
            for (int i = 0; i < technologies.Length; i++)
            {
                rdoTechnologies[i] = new RadioButton();
                rdoTechnologies[i].BackColor = System.Drawing.Color.Transparent;
                rdoTechnologies[i].Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                rdoTechnologies[i].Location = new System.Drawing.Point(19, 15 + i * 25);
                rdoTechnologies[i].Name = "rdo" + technologies[i];
                rdoTechnologies[i].Size = new System.Drawing.Size(360, 22);
                rdoTechnologies[i].TabIndex = i;
                rdoTechnologies[i].Text = technologies[i].ToString();
                pnlInner.Controls.Add(rdoTechnologies[i]);
            }
            rdoTechnologies[0].Checked = true;
            // 
            // pnlInner
            // 
            pnlInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            pnlInner.InnerPanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(230)))));
            pnlInner.IsRoundedPanel = true;
            pnlInner.Location = new System.Drawing.Point(10, 40);
            pnlInner.Name = "pnlInner";
            pnlInner.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(160)))));
            pnlInner.Size = new System.Drawing.Size(400, 120);
            pnlInner.TabIndex = 1;
            pnlInner.XPosition = 3;
            pnlInner.YPosition = 3;
            // 
            // btnInstall
            // 
            btnInstall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            btnInstall.ButtonText = "Install";
            btnInstall.ButtonTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnInstall.Location = new System.Drawing.Point(279, 166);
            btnInstall.MousePointer = AACommandButton.MouseSymbol.Hand;
            btnInstall.Name = "btnInstall";
            btnInstall.Size = new System.Drawing.Size(61, 22);
            btnInstall.TabIndex = 2;
            btnInstall.UseVisualStyleBackColor = false;
            btnInstall.OnButtonClick += btnInstall_Click;
            // 
            // btnClose
            // 
            btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            btnClose.ButtonText = "Close";
            btnClose.ButtonTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnClose.Location = new System.Drawing.Point(348, 166);
            btnClose.MousePointer = AACommandButton.MouseSymbol.Hand;
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(61, 22);
            btnClose.TabIndex = 3;
            btnClose.UseVisualStyleBackColor = false;
            btnClose.OnButtonClick += btnClose_Click;
            // 
            // ManualPluginInstallation
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            ClientSize = new System.Drawing.Size(418, 194);
            Controls.Add(btnInstall);
            Controls.Add(btnClose);
            Controls.Add(lblTitle);
            Controls.Add(pnlInner);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManualPluginInstallation";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Automation Plug-ins";
            Load += ManualPluginInstallation_Load;
            pnlInner.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows, beside each technology, whether it is installed now.
        /// </summary>
        private void ShowStates()
        {
            // Each call asks the installers afresh, so the labels show the machine's state at that
            // moment rather than a cached value.
            for (int i = 0; i < technologies.Length; i++)
            {
                rdoTechnologies[i].Text = string.Format("{0}: {1}", technologies[i], IsInstalled(technologies[i]) ? "installed" : "not installed");
            }
        }

        /// <summary>
        /// Asks the technology's installer whether it is installed.
        /// </summary>
        /// <param name="technology">The technology.</param>
        private static bool IsInstalled(InstallTech technology)
        {
            // Silverlight and Flex have their own check classes. Any other value, None included,
            // falls through to BrowserExtensionInstaller.IsComplete.
            if (technology == InstallTech.Silverlight)
                return new Silverlightinstallation().IsInstalled();
            if (technology == InstallTech.Flex)
                return new Flexinstallation().IsInstalled();
            IInstallStep installStep = new BrowserExtensionInstaller(technology);
            return installStep.IsComplete();
        }

        /// <summary>
        /// Runs once the form is loaded and replaces the plain names set in InitializeComponent
        /// with the state text.
        /// </summary>
        private void ManualPluginInstallation_Load(object sender, EventArgs e)
        {
            ShowStates();
        }

        /// <summary>
        /// Installs the chosen technology, then shows the states again.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event args.</param>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            // The loop does not stop at the first match. The buttons share one panel, so only one
            // is checked. If none were checked, installTech would keep its earlier value.
            for (int i = 0; i < technologies.Length; i++)
            {
                if (rdoTechnologies[i].Checked)
                    installTech = technologies[i];
            }
            StartPluginInstallation();
            // Refreshes the labels so the technology just installed now reads as installed.
            ShowStates();
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event args.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
