/*
 * Shows the outcome of a plug-in installation in a fixed-size dialog, then sizes the dialog to fit
 * the message. The constructor turns the error code into a message that names the technology, and
 * chooses the icon and which buttons appear. AdjustWidth measures the text on one line and may
 * turn on word wrap. SetMessageText then picks scroll bars and calls AdjustHeight, which calls
 * PositionButtons, so width must be settled before height and buttons. For failures that can be
 * retried, the left button sets the shared flag PluginCommon.isRetryChosen before closing. AAPanel
 * is the panel behind the text: it paints a filled, bordered rectangle inset from its edges, with
 * rounded corners when IsRoundedPanel is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#pragma warning disable
namespace Automation.PluginInstallation
{
    /// <summary>
    /// This Form will be used to display the messages instead of the standard 
    /// ones available in .NET Framework.
    /// </summary>
    public class FrmMessage : Form
    {
        /// <summary>
        /// Text measured wider than this is word-wrapped and clamped to this width. Only the
        /// widening case in AdjustWidth turns WordWrap on.
        /// </summary>
        private const int MaxTextWidth = 930;
        /// <summary>
        /// Narrowest text box width, also the design-time width. Shorter messages are padded out to
        /// it, so the dialog never shrinks below a 485 px outer width.
        /// </summary>
        private const int MinTextWidth = 366;
        /// <summary>
        /// Used only when AdjustHeight measures an unwrapped box whose text is empty.
        /// </summary>
        private const int DefaultTextHeight = 70;

        private IContainer components;
        private AAPanel pnlInner;
        private Label lblMessageTitle;
        private PictureBox picStopSign;
        private AACommandButton btnOk;
        private PictureBox picWarning;
        private AACommandButton btnNo;
        private RichTextBox txtMessageText;
        private InstallTech installTech;
        /// <summary>
        /// Set to 10 in the constructor. It is the line-count threshold for both the scroll bar
        /// choice and the height cap.
        /// </summary>
        private readonly int maxVisibleLines;
        /// <summary>
        /// The final, formatted text. SetMessageText reads it to count lines and to fill the box
        /// again.
        /// </summary>
        private readonly string messageText;

        /// <summary>
        /// Shows the result of an installation. The failures that can be retried ask whether to
        /// retry, and the left button then records the retry.
        /// </summary>
        /// <param name="installTech">The technology that was installed.</param>
        /// <param name="errorCode">The result of the installation.</param>
        public FrmMessage(InstallTech installTech, ErrorCode errorCode)
        {
            InitializeComponent();
            this.installTech = installTech;
            maxVisibleLines = 10;
            // Each case starts as a failure without retry. Only the two success codes clear
            // isFailure, and only the three "Do you want to retry?" codes set isRetry, so the
            // default case shows a stop sign and a single button.
            bool isRetry = false, isFailure = true;
            switch (errorCode)
            {
                case ErrorCode.Error_None:
                    messageText = "Automation for {0} was installed successfully.";
                    isFailure = false;
                    break;
                case ErrorCode.Error_ConnectionLost:
                    messageText = "The connection was lost while downloading {0}. Do you want to retry?";
                    isRetry = true;
                    break;
                case ErrorCode.Error_Aborted:
                    messageText = "The installation of {0} was cancelled.";
                    break;
                case ErrorCode.Error_Installation:
                    messageText = "{0} could not be installed. Do you want to retry?";
                    isRetry = true;
                    break;
                case ErrorCode.Error_UAC:
                    messageText = "Administrator rights are needed to install {0}. Start the launcher as an administrator.";
                    break;
                case ErrorCode.Error_Patch:
                    messageText = "Configuring automation for {0} failed. Do you want to retry?";
                    isRetry = true;
                    break;
                case ErrorCode.Error_Restart:
                    messageText = "Automation for {0} was installed. Restart the computer to finish the installation.";
                    isFailure = false;
                    break;
                case ErrorCode.Error_ExtensionFileNotFound:
                    messageText = "The {0} extension file was not found.";
                    break;
                case ErrorCode.Error_BrowserNotInstalled:
                    messageText = "{0} is not installed on this computer.";
                    break;
                default:
                    messageText = "An unknown error occurred while installing {0}.";
                    break;
            }
            // Replaces {0} in the chosen template with the text form of installTech, giving a
            // one-line message with no line breaks.
            messageText = string.Format(messageText, installTech);

            if (isRetry)
            {
                // The captions swap for retry questions. The left button (btnNo) reads Yes and its
                // click records the retry, while btnOk reads No and only closes.
                btnNo.ButtonText = "&Yes";
                btnOk.ButtonText = "&No";
            }
            else
            {
                // Without a question only btnOk is shown, still captioned Ok.
                btnNo.Visible = false;
            }
            // The two icons sit at the same spot, and exactly one is visible. The warning icon
            // appears only for Error_None and Error_Restart.
            picStopSign.Visible = isFailure;
            picWarning.Visible = !isFailure;

            // AdjustWidth measures the text in the box and turns word wrap on only for text that
            // is too wide; SetMessageText then lays the height out by it.
            txtMessageText.WordWrap = false;
            // AdjustWidth measures txtMessageText.Text, so the text must be in the box before it
            // runs.
            txtMessageText.Text = messageText;
            AdjustWidth();
            SetMessageText();
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal does real work
            // here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMessage));
            lblMessageTitle = new Label();
            btnNo = new AACommandButton();
            btnOk = new AACommandButton();
            pnlInner = new AAPanel();
            txtMessageText = new RichTextBox();
            picStopSign = new PictureBox();
            picWarning = new PictureBox();
            pnlInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picStopSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picWarning)).BeginInit();
            SuspendLayout();
            // 
            // lblMessageTitle
            // 
            lblMessageTitle.AutoSize = true;
            lblMessageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblMessageTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(51)))), ((int)(((byte)(8)))));
            lblMessageTitle.Location = new System.Drawing.Point(10, 9);
            lblMessageTitle.Name = "lblMessageTitle";
            lblMessageTitle.Size = new System.Drawing.Size(187, 23);
            lblMessageTitle.TabIndex = 0;
            lblMessageTitle.Text = "ElveRo";
            // 
            // btnNo
            // 
            btnNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            btnNo.ButtonBackGroundImage = null;
            btnNo.ButtonDisableImage = null;
            btnNo.ButtonEnabled = true;
            btnNo.ButtonText = "&No";
            btnNo.ButtonTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnNo.Cursor = System.Windows.Forms.Cursors.Hand;
            btnNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnNo.IsDefault = false;
            btnNo.Location = new System.Drawing.Point(340, 164);
            btnNo.MousePointer = AACommandButton.MouseSymbol.Hand;
            btnNo.Name = "btnNo";
            btnNo.Size = new System.Drawing.Size(63, 22);
            btnNo.TabIndex = 3;
            btnNo.Text = "&No";
            btnNo.ToolTip = "";
            btnNo.UseVisualStyleBackColor = false;
            btnNo.OnButtonClick += btnNo_Click;
            // 
            // btnOk
            // 
            btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            btnOk.ButtonBackGroundImage = null;
            btnOk.ButtonDisableImage = null;
            btnOk.ButtonEnabled = true;
            btnOk.ButtonText = "&Ok";
            btnOk.ButtonTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnOk.Cursor = System.Windows.Forms.Cursors.Hand;
            btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnOk.IsDefault = false;
            btnOk.Location = new System.Drawing.Point(409, 164);
            btnOk.MousePointer = AACommandButton.MouseSymbol.Hand;
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(57, 22);
            btnOk.TabIndex = 2;
            btnOk.Text = "&Ok";
            btnOk.ToolTip = "";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.OnButtonClick += btnOk_Click;
            // 
            // pnlInner
            // 
            pnlInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            pnlInner.Controls.Add(txtMessageText);
            pnlInner.Controls.Add(picWarning);
            pnlInner.Controls.Add(picStopSign);
            pnlInner.InnerPanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(230)))));
            pnlInner.IsRoundedPanel = true;
            pnlInner.Location = new System.Drawing.Point(10, 40);
            pnlInner.Name = "pnlInn";
            pnlInner.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(160)))));
            pnlInner.Size = new System.Drawing.Size(459, 119);
            pnlInner.TabIndex = 0;
            pnlInner.XPosition = 3;
            pnlInner.YPosition = 3;
            // 
            // txtMessageText
            // 
            txtMessageText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(230)))));
            txtMessageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtMessageText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtMessageText.Location = new System.Drawing.Point(69, 18);
            txtMessageText.Name = "txtMessageText";
            txtMessageText.ReadOnly = true;
            txtMessageText.Size = new System.Drawing.Size(MinTextWidth, 86);
            txtMessageText.TabIndex = 1;
            txtMessageText.TabStop = false;
            txtMessageText.Text = "";
            // 
            // picStopSign
            // 
            picStopSign.BackColor = System.Drawing.Color.Transparent;
            picStopSign.Image = ((System.Drawing.Image)(resources.GetObject("picStopSign.Image")));
            picStopSign.Location = new System.Drawing.Point(16, 18);
            picStopSign.Name = "picStopSign";
            picStopSign.Size = new System.Drawing.Size(36, 34);
            picStopSign.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picStopSign.TabIndex = 0;
            picStopSign.TabStop = false;
            // 
            // picWarning
            // 
            picWarning.BackColor = System.Drawing.Color.Transparent;
            picWarning.Image = ((System.Drawing.Image)(resources.GetObject("picWarning.Image")));
            picWarning.Location = new System.Drawing.Point(16, 18);
            picWarning.Name = "picWarning";
            picWarning.Size = new System.Drawing.Size(33, 33);
            picWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picWarning.TabIndex = 3;
            picWarning.TabStop = false;
            // 
            // frmMessage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            ClientSize = new System.Drawing.Size(482, 191);
            Controls.Add(btnNo);
            Controls.Add(btnOk);
            Controls.Add(lblMessageTitle);
            Controls.Add(pnlInner);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMessage";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "ElveRo";
            pnlInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picStopSign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picWarning)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the message text and sets the scroll bars according to its line count.
        /// </summary>
        private void SetMessageText()
        {
            // Multiline makes ^ and $ match at each line break, so there is one match per line of
            // messageText. For example, a one-line message gives one match, and text ending in a
            // newline gets one more, empty match.
            Regex lineRegex = new Regex("(^(.*)$(\r)?\n?)", RegexOptions.Multiline);
            MatchCollection lineMatches = lineRegex.Matches(messageText);

            // Below the threshold the whole text fits, so no bar is shown. Every message the
            // constructor builds has one line and ends here.
            if (lineMatches.Count == 0 || lineMatches.Count < maxVisibleLines)
            {
                txtMessageText.ScrollBars = RichTextBoxScrollBars.None;
            }
            else if (lineMatches.Count == maxVisibleLines)
            {
                // Exactly maxVisibleLines lines fit the box. ForcedVertical keeps the bar visible
                // anyway, and AdjustHeight sizes such text in its unwrapped branch, not the capped
                // one.
                txtMessageText.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            }
            else if (lineMatches.Count > maxVisibleLines)
            {
                // Vertical shows the bar only when the text overflows the box height that
                // AdjustHeight sets.
                txtMessageText.ScrollBars = RichTextBoxScrollBars.Vertical;
            }
            txtMessageText.Text = messageText;
            // Adjust Control and form height according to text size
            AdjustHeight();
        }


        /// <summary>
        /// Adjusts the width of the text box, panel and form to the text.
        /// </summary>
        private void AdjustWidth()
        {
            using (txtMessageText.CreateGraphics())
            using (System.Drawing.Font measureFont = new System.Drawing.Font(txtMessageText.Font.FontFamily, txtMessageText.Font.Size))
            {
                // MeasureText is given no width limit here, so it returns the size of the text on
                // unwrapped lines. The scroll bar width is added so a vertical bar cannot cover
                // the end of the text.
                SizeF textSize = TextRenderer.MeasureText(txtMessageText.Text, measureFont);
                txtMessageText.Width = (int)Math.Round(textSize.Width, 0) + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
            }

            // The panel reaches 20 px past the box's right edge, and the form 20 px past the
            // panel. For example, box left 69 and width 400 give a panel of 489 and a form of 10 +
            // 489 + 20 = 519.
            pnlInner.Width = txtMessageText.Left + txtMessageText.Width + 20;
            this.Width = pnlInner.Left + pnlInner.Width + 20;
            // Short text is padded to MinTextWidth: the panel becomes 69 + 366 + 20 = 455 and the
            // form 485.
            if (txtMessageText.Width < MinTextWidth)
            {
                txtMessageText.Width = MinTextWidth;
                pnlInner.Width = txtMessageText.Left + txtMessageText.Width + 20;
                this.Width = pnlInner.Left + pnlInner.Width + 20;
            }
            else if (txtMessageText.Width > MaxTextWidth)
            {
                // Word wrap is turned on here and nowhere else, so AdjustHeight's wrapped branch
                // counts display lines only for text clamped to 930. In that case the panel is
                // 1019 and the form 1049.
                txtMessageText.WordWrap = true;
                txtMessageText.Width = MaxTextWidth;
                pnlInner.Width = txtMessageText.Left + txtMessageText.Width + 20;
                this.Width = pnlInner.Width + pnlInner.Left + 20;
            }
        }

        /// <summary>
        /// Adjusts the height of the text box, panel and form to the text.
        /// </summary>
        private void AdjustHeight()
        {
            int borderHeight = 0;
            Rectangle clientScreenRect = new Rectangle();
            int lineCount;
            Graphics graphics;
            SizeF textSize;
            int wrappedLines;
            // Lines counts the line breaks in the text, not wrapped display lines. Text with more
            // than maxVisibleLines lines gets a box exactly that many line heights tall and
            // scrolls the rest.
            if (txtMessageText.Lines.Length > maxVisibleLines)
            {
                borderHeight = (txtMessageText.Bounds.Height - txtMessageText.ClientSize.Height);
                // One line's height is taken from measuring "A" in the box font. The border
                // difference and 2 extra pixels keep the last line from being clipped.
                txtMessageText.Height = (System.Windows.Forms.TextRenderer.MeasureText("A", txtMessageText.Font).Height * maxVisibleLines) + borderHeight + 2;
                pnlInner.Height = txtMessageText.Top + txtMessageText.Height + 20;
                clientScreenRect = RectangleToScreen(ClientRectangle);
                // clientScreenRect.Top - Top is the height of the title bar and top frame, which
                // turns the client bottom into an outer form height. For example, panel top 40,
                // panel height 200 and a 30 px frame give 40 + 200 + 30 - 6 = 264.
                this.Height = pnlInner.Top + pnlInner.Height + (clientScreenRect.Top - Top) - 6;
            }
            else
            {
                // GetLineFromCharIndex at the end of the text returns the zero-based index of the
                // last display line, wraps included. Adding 1 gives the line count: text wrapped
                // over 3 lines returns 2, so the box is 3 line heights tall.
                if (txtMessageText.Lines.Length == 0 || txtMessageText.WordWrap)
                {
                    lineCount = txtMessageText.GetLineFromCharIndex(txtMessageText.TextLength);
                    lineCount = lineCount + 1;
                    borderHeight = (txtMessageText.Bounds.Height - txtMessageText.ClientSize.Height);
                    txtMessageText.Height = (System.Windows.Forms.TextRenderer.MeasureText("A", txtMessageText.Font).Height * lineCount) + borderHeight + 2;
                    pnlInner.Height = txtMessageText.Top + txtMessageText.Height + 20;
                    clientScreenRect = RectangleToScreen(ClientRectangle);
                    this.Height = pnlInner.Top + pnlInner.Height + (clientScreenRect.Top - Top) - 6;
                }
                else
                {
                    using (graphics = txtMessageText.CreateGraphics())
                    using (System.Drawing.Font measureFont = new System.Drawing.Font(txtMessageText.Font.FontFamily, txtMessageText.Font.Size))
                    {
                        textSize = TextRenderer.MeasureText(txtMessageText.Text, measureFont);
                        // This divides the measured text height by the usable width, so for short
                        // text the quotient is below 1 and truncates to 0. For example, height 15
                        // and width 366 - 17 = 349 give 0 + 1 = 1 line and a box of 15 + 10 = 25.
                        wrappedLines = (int)(textSize.Height / (txtMessageText.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth)) + 1;
                        txtMessageText.Height = string.IsNullOrEmpty(txtMessageText.Text) ? DefaultTextHeight : (int)(wrappedLines * textSize.Height) + 10;
                    }
                    pnlInner.Height = txtMessageText.Top + txtMessageText.Height + 20;
                    clientScreenRect = RectangleToScreen(ClientRectangle);
                    this.Height = pnlInner.Top + pnlInner.Height + (clientScreenRect.Top - Top) - 6;
                }
            }

            // If the dialog would be taller than the primary screen's working area, the box is cut
            // to that height minus 120 and given a scroll bar. For example, a working area of 1040
            // gives a box of 920, and the form is recomputed from it.
            if (this.Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                txtMessageText.Height = Screen.PrimaryScreen.WorkingArea.Height - 120;
                pnlInner.Height = txtMessageText.Top + txtMessageText.Height + 20;
                clientScreenRect = RectangleToScreen(ClientRectangle);
                this.Height = pnlInner.Top + pnlInner.Height + (clientScreenRect.Top - Top) - 6;
                txtMessageText.ScrollBars = RichTextBoxScrollBars.Vertical;
            }
            // Adjust Button positions depending on the panel position 
            PositionButtons();
        }


        /// <summary>
        /// Places the buttons below the panel.
        /// </summary>
        private void PositionButtons()
        {
            // For Ok button
            btnOk.Left = pnlInner.Width - btnOk.Width + 10;
            btnOk.Top = (ClientSize.Height - btnOk.Height) / 2;

            // For No button
            this.Height = this.Height + btnNo.Height;
            // Both buttons sit 5 px below the panel, so any vertical position set just before is
            // overwritten. Because the panel's Left is 10, btnOk's right edge lines up with the
            // panel's right edge: width 455 and button 57 give Left 408 and right edge 465.
            btnOk.Location = new Point(btnOk.Location.X, pnlInner.Bottom + 5);
            // btnNo ends 6 px left of btnOk. With panel 455, btnOk 57 and btnNo 63, Left is 339
            // and the right edge is 402, six short of btnOk's 408.
            btnNo.Left = pnlInner.Width - btnOk.Width - btnNo.Width + 4;
            btnNo.Top = (ClientSize.Height - btnNo.Height) / 2;
            // Together with the earlier increase, the form grows by twice btnNo's height, 44 px,
            // to hold the button row under the panel.
            this.Height = this.Height + btnNo.Height;
            btnNo.Location = new System.Drawing.Point(btnNo.Location.X, pnlInner.Bottom + 5);

        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event args.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // This does not touch PluginCommon.isRetryChosen. In retry mode this button is
            // captioned No, so declining leaves the flag as it was.
            Close();
        }


        /// <summary>
        /// Records the user's choice and closes the form.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event args.</param>
        private void btnNo_Click(object sender, EventArgs e)
        {
            // A static flag shared through PluginCommon. This form only ever sets it to true and
            // never clears it.
            PluginCommon.isRetryChosen = true;
            Close();
        }
    }
    /// This Control will display the Forms With Rounded corners.
    /// <summary>
    /// Panel for graphics.
    /// </summary>
    public class AAPanel : Panel
    {
        /// <summary>
        /// The components of the panel.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Whether the panel is drawn with rounded corners.
        /// </summary>
        private bool isRoundedPanel;
        /// <summary>
        /// The inner panel color.
        /// </summary>
        private Color innerPanelColor;
        /// <summary>
        /// The outer border color.
        /// </summary>
        private Color outerBorderColor;
        /// <summary>
        /// The x position of the rounded rectangle.
        /// </summary>
        private int xPosition = 3;
        /// <summary>
        /// The y position of the rounded rectangle.
        /// </summary>
        private int yPosition = 3;

        /// <summary>
        /// Releases the resources used by the panel.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Mirrors FrmMessage.Dispose: components stays null from the constructor, so only the
            // base disposal releases anything.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AAPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(190)))));
            this.Resize += new System.EventHandler(AAPanel_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gets or sets the is rounded panel.
        /// </summary>
        /// <value>The is rounded panel.</value>
        [Category("Testing Anywhere Properties"), Description("Set True for rounded panel else false..")]
        public bool IsRoundedPanel
        {
            get
            {
                return isRoundedPanel;
            }
            set
            {
                isRoundedPanel = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the inner panel.
        /// </summary>
        /// <value>The color of the inner panel.</value>
        [Category("Testing Anywhere Properties"), Description("Set color of inner panel..")]
        public Color InnerPanelColor
        {
            get { return innerPanelColor; }
            set { innerPanelColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the outer border.
        /// </summary>
        /// <value>The color of the outer border.</value>
        [Category("Testing Anywhere Properties"), Description("Set border color..")]
        public Color OuterBorderColor
        {
            get { return outerBorderColor; }
            set { outerBorderColor = value; }
        }

        /// <summary>
        /// Gets or sets the x position.
        /// </summary>
        /// <value>The x position.</value>
        [Category("Testing Anywhere Properties"), Description("Set Rounded Rectangle's X Point..")]
        public int XPosition
        {
            get { return xPosition; }
            set { xPosition = value; }
        }

        /// <summary>
        /// Gets or sets the y position.
        /// </summary>
        /// <value>The y position.</value>
        [Category("Testing Anywhere Properties"), Description("Set Rounded Rectangle's Y Point..")]
        public int YPosition
        {
            get { return yPosition; }
            set { yPosition = value; }
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        public AAPanel()
        {
            // These defaults apply to any AAPanel. FrmMessage sets the same colors again, and its
            // own position values, in its InitializeComponent.
            components = null;
            isRoundedPanel = true;
            innerPanelColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(230)))));
            outerBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(160)))));
            // Hooks Resize to AAPanel_Resize, so the whole border is repainted at the new size,
            // not just the newly exposed area.
            InitializeComponent();
            this.SendToBack();
        }

        /// <summary>
        /// Runs the same handling as a real addition, so the control in e is brought to the front
        /// even if it was added another way.
        /// </summary>
        public void CallOnControlAdded(ControlEventArgs e)
        {
            OnControlAdded(e);
        }
        /// <summary>
        /// Brings an added control to the front.
        /// </summary>
        /// <param name="e">Control event args.</param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Each added child goes on top of its siblings, so the last one added is frontmost. In
            // FrmMessage that is picStopSign, which shares its spot with picWarning.
            BringControlToFront(e.Control);
        }

        /// <summary>
        /// Brings the control to the front.
        /// </summary>
        /// <param name="control">Control.</param>
        private void BringControlToFront(Control control)
        {
            control.BringToFront();
        }

        /// <summary>
        /// Redraws the panel when it is resized.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event args.</param>
        private void AAPanel_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Paints the panel.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics egraphics = e.Graphics;
            try
            {
                // Only the exact back color 210,210,210 is swapped for 210,210,190 when clearing.
                // Any other back color is painted as it is.
                if (!this.BackColor.Equals(Color.FromArgb(210, 210, 210)))
                    egraphics.Clear(this.BackColor);
                else
                    egraphics.Clear(Color.FromArgb(210, 210, 190));

                egraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                System.Drawing.Pen epen = new System.Drawing.Pen(outerBorderColor, 1.0F);
                // The shape is inset by XPosition and YPosition on every side. For example, a 459
                // x 119 panel with 3 and 3 draws in (3, 3, 453, 113), with corner size 20 when
                // rounded and square corners otherwise.
                if (isRoundedPanel)
                    DrawRoundedRectangle(egraphics, new Rectangle(xPosition, yPosition, this.Width - (xPosition * 2), this.Height - (yPosition * 2)), 20, epen);
                else
                    DrawRoundedRectangle(egraphics, new Rectangle(xPosition, yPosition, this.Width - (xPosition * 2), this.Height - (yPosition * 2)), 0, epen);
                epen.Dispose();
            }
            catch
            {
                // Any exception while painting just queues another repaint, so nothing is drawn on
                // this pass.
                this.Invalidate();
            }
        }
        /// <summary>
        /// <para>Parameters : None</para>
        /// <para>Method Description : Draws panel with rounded corners</para>
        /// </summary>
        public void DrawRoundedRectangle(Graphics g, Rectangle r, int radius, Pen p)
        {
            // The brush fills with InnerPanelColor, and the pen passed in draws the outline. Both
            // are created by the caller or here, and disposed after use.
            SolidBrush ebrush = new SolidBrush(innerPanelColor);
            if (radius != 0)
            {
                System.Drawing.Drawing2D.GraphicsPath epath = new System.Drawing.Drawing2D.GraphicsPath();
                // radius is the size of each arc's bounding square, so the corners curve with half
                // that radius. The arcs run clockwise from the top-left, and GraphicsPath joins
                // each one to the next with a straight edge.
                epath.AddArc(r.X, r.Y, radius, radius, 180, 90);
                epath.AddArc(r.X + r.Width - radius, r.Y, radius, radius, 270, 90);
                epath.AddArc(r.X + r.Width - radius, r.Y + r.Height - radius, radius, radius, 0, 90);
                epath.AddArc(r.X, r.Y + r.Height - radius, radius, radius, 90, 90);
                // Adds the left edge from the bottom-left corner back up toward the top-left arc.
                // FillPath and DrawPath then treat the figure as closed.
                epath.AddLine(r.X, r.Y + r.Height - radius, r.X, (r.Y + radius / 2));
                // Replaces the arcs with straight line segments before filling and outlining.
                epath.Flatten();
                g.FillPath(ebrush, epath);
                g.DrawPath(p, epath);
                epath.Dispose();
            }
            else
            {
                // With radius 0 the same inset rectangle is filled and outlined with square
                // corners.
                g.FillRectangle(ebrush, r);
                g.DrawRectangle(p, r);
            }
            ebrush.Dispose();
        }
    }
}
