using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using Microsoft.Win32;
using System.Security.Permissions;

namespace Automation.PluginInstallation
{
    public partial class AutomationInstallation : Form
    {       
        #region Member Variables

        private IContainer components;
        private AACommandButton btnCancel;
        private AAPanel pnlInner;
        private Label lblPercentage;
        private Label lblInstalling;
        private Label lblDownloadLocation;
        private ProgressBar progressDownload;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutomationInstallation));
            this.btnCancel = new AACommandButton();
            this.pnlInner = new AAPanel();
            this.lblDownloadLocation = new System.Windows.Forms.Label();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.progressDownload = new System.Windows.Forms.ProgressBar();
            this.lblPercentage = new System.Windows.Forms.Label();
            this.pnlInner.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            this.btnCancel.ButtonBackGroundImage = null;
            this.btnCancel.ButtonDisableImage = null;
            this.btnCancel.ButtonEnabled = true;
            this.btnCancel.ButtonText = "Cancel";
            this.btnCancel.ButtonTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.IsDefault = false;
            this.btnCancel.Location = new System.Drawing.Point(348, 134);
            this.btnCancel.MousePointer = AACommandButton.MouseSymbol.Hand;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(61, 22);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.OnButtonClick += new System.EventHandler(this.btnCancel_OnButtonClick);
            // 
            // pnlInner
            // 
            this.pnlInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            this.pnlInner.Controls.Add(this.progressDownload);
            this.pnlInner.Controls.Add(this.lblInstalling);
            this.pnlInner.Controls.Add(this.lblDownloadLocation);
            this.pnlInner.InnerPanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(230)))));
            this.pnlInner.IsRoundedPanel = true;
            this.pnlInner.Location = new System.Drawing.Point(10, 40);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(160)))));
            this.pnlInner.Size = new System.Drawing.Size(400, 90);
            this.pnlInner.TabIndex = 1;
            this.pnlInner.XPosition = 3;
            this.pnlInner.YPosition = 3;
            // 
            // lblDownloadLocation
            // 
            this.lblDownloadLocation.AutoSize = true;
            this.lblDownloadLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloadLocation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadLocation.Location = new System.Drawing.Point(297, 60);
            this.lblDownloadLocation.Name = "lblDownloadLocation";
            this.lblDownloadLocation.Size = new System.Drawing.Size(84, 16);
            this.lblDownloadLocation.TabIndex = 2;
            this.lblDownloadLocation.Text = "00% Completed";
            // 
            // lblInstalling
            // 
            this.lblInstalling.AutoSize = true;
            this.lblInstalling.BackColor = System.Drawing.Color.Transparent;
            this.lblInstalling.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstalling.Location = new System.Drawing.Point(16, 18);
            this.lblInstalling.Name = "lblInstalling";
            this.lblInstalling.Size = new System.Drawing.Size(82, 16);
            this.lblInstalling.TabIndex = 1;
            this.lblInstalling.Text = "Downloading...";
            // 
            // progressDownload
            // 
            this.progressDownload.Location = new System.Drawing.Point(19, 38);
            this.progressDownload.Maximum = 300;
            this.progressDownload.Name = "progressDownload";
            this.progressDownload.Size = new System.Drawing.Size(365, 18);
            this.progressDownload.TabIndex = 1;
            // 
            // lblPercentage
            // 
            this.lblPercentage.AutoSize = true;
            this.lblPercentage.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(51)))), ((int)(((byte)(8)))));
            this.lblPercentage.Location = new System.Drawing.Point(10, 9);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new System.Drawing.Size(187, 23);
            this.lblPercentage.TabIndex = 0;
            this.lblPercentage.Text = "Installing Silverlight";
            // 
            // AutomationInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(418, 160);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPercentage);
            this.Controls.Add(this.pnlInner);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutomationInstallation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallerForm_FormClosing);
            this.Load += new System.EventHandler(this.InstallerForm_Load);
            this.Shown += new System.EventHandler(this.AutomationInstallation_Shown);
            this.pnlInner.ResumeLayout(false);
            this.pnlInner.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
