/*
 * A Windows Forms button that paints itself. OnPaint clears to BackColor, then draws either the
 * assigned background image or a rounded gradient shape. It then draws the text and the Image,
 * placed by GetTextRectangle, GetImageRectangle and GetCenter, and finally a focus rectangle. Most
 * property setters store the value in a backing field, push it to the matching Button property and
 * often call Invalidate so the next paint uses it. InitializeComponent wires the base Click and
 * mouse events to private handlers, which re-raise them through this class's own events with the
 * original sender and args.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace Automation.PluginInstallation
{
    /// <summary>
    /// Makes OnButtonClick the event the Windows Forms designer picks by default for this control.
    /// </summary>
    [DefaultEvent("OnButtonClick")]
    public class AACommandButton : Button
    {
        #region OnButtonClick Event..
        // Click of button..
        [Category("Testing Anywhere Events")]
        [Description("Click of button..")]
        public event EventHandler OnButtonClick;
        #endregion

        #region OnMouseDown
        // MouseDown of button..
        public new event MouseEventHandler OnMouseDown;
        #endregion

        #region OnMouseUp
        /// <summary>
        /// The new modifier hides the inherited Control.OnMouseUp method of the same name; this
        /// event is raised from OnMouseUpButton after the base MouseUp fires.
        /// </summary>
        public new event MouseEventHandler OnMouseUp;
        #endregion

        #region OnMouseClick
        /// <summary>
        /// Declared as EventHandler, so handlers receive the MouseEventArgs typed as EventArgs and
        /// must cast it to read the button or location.
        /// </summary>
        public new event EventHandler OnMouseClick;
        #endregion

        #region ToolTip 
        private string currentToolTipText;
        /// <summary>
        /// Created in the constructor and owned by the components container, so Dispose releases it
        /// along with the control.
        /// </summary>
        ToolTip buttonToolTip;
        // Set tooltip text for the button..
        public string ToolTip
        {
            get
            {
                return currentToolTipText;
            }
            set
            {
                currentToolTipText = value;
                // Empty text is passed on only to remove a tooltip that has text.
                if (currentToolTipText != string.Empty || buttonToolTip.GetToolTip(this) != string.Empty)
                {
                    buttonToolTip.SetToolTip(this, currentToolTipText);
                }
            }
        }
        #endregion

        #region ButtonText
        /// <summary>
        /// OnPaint calls DrawText only when this field is non-empty, but DrawText draws Text;
        /// assigning Text directly leaves this field unchanged.
        /// </summary>
        string currentText;
        [Category("Testing Anywhere Properties")]
        [Description("Set Button Text..")] 
        public string ButtonText
        {
            get
            {
                return currentText;
            }
            set
            {
               
                currentText = value;
                this.Text = currentText;
            }
        }
        #endregion

        #region ButtonTextFont
        Font ButtonTextfont;
        [Description("Set Button Text Font..")]
        [Category("Testing Anywhere Properties")]
        public Font ButtonTextFont
        {
            get
            {
                return ButtonTextfont;
            }
            set
            {
                ButtonTextfont = value;
                // Changing Font also changes what MeasureString returns, and with it where
                // DrawText centres the text.
                this.Font = ButtonTextfont;
                this.Invalidate();
            }
        }
        #endregion

        #region ButtonBackGroundImage
        Image BackGroundOfButton; 
        [Description("Set Button Background Image..")]
        [Category("Testing Anywhere Properties")]
        public Image ButtonBackGroundImage
        {
            get
            {
                return BackGroundOfButton;
            }
            set
            {
                BackGroundOfButton = value;
                // When non-null, OnPaint draws this image stretched over the client area instead
                // of the gradient shape.
                this.Invalidate();
            }
        }
        #endregion

        #region ButtonDisableImage
        /// <summary>
        /// Used only when ButtonEnabled is false and a background image is also set; otherwise the
        /// normal background image is drawn.
        /// </summary>
        Image DisableImageOfButton;
        [Description("Set Button Disable Background Image..")]
        [Category("Testing Anywhere Properties")]
        public Image ButtonDisableImage
        {
            get
            {
                return DisableImageOfButton;
            }
            set
            {
                DisableImageOfButton = value;
                this.Invalidate();
            }
        }
        #endregion

        #region ButtonEnabled
        bool buttonEnable=true;
        [Category("Testing Anywhere Properties")]
        [Description("Set True if button is enable else disable..")]
        public bool ButtonEnabled
        {
            get
            {
                return buttonEnable;
            }
            set
            {
                buttonEnable = value;
                // DrawButtonBG checks this field, not Enabled, so the disable image follows this
                // property.
                this.Enabled = buttonEnable;
                this.Invalidate();
            }
        }
        #endregion

        #region Cursor
        public enum MouseSymbol { Normal, Hand};
        MouseSymbol currentMouseSymbol;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Testing Anywhere Properties")]
        [Description("Set Mouse Over Symbol..")]
        public MouseSymbol MousePointer
        {
            get
            {
                return currentMouseSymbol;
            }
            set
            {
                currentMouseSymbol = value;
                this.Cursor = (currentMouseSymbol == MouseSymbol.Hand) ? Cursors.Hand : Cursors.Default;
            }
        }
        #endregion

        #region Gradient Colors
        /// <summary>
        /// Assigned only in the constructor; DrawControlBackGround blends from the top colour at y
        /// = 0 to the bottom colour at the control height.
        /// </summary>
        Color ButtonGradientTopColor;
        Color ButtonGradientBottomColor;
        #endregion

        #region Contructor..
            private bool DefaultButton = false;
        public AACommandButton()
        {
            buttonEnable = true;
            buttonToolTip = new ToolTip();
            currentToolTipText = string.Empty;

            ButtonGradientTopColor = Color.FromArgb(255, 255, 255);
            ButtonGradientBottomColor = Color.FromArgb(205, 205, 182);

            // Holding the tooltip in the container lets Dispose(true) free it with the rest of the
            // components.
            components = new Container();
            components.Add(buttonToolTip);

            // Runs after the gradient colours and tooltip exist; it sets BackColor, Name, the
            // default 68 x 29 size and all event wiring.
            InitializeComponent();

        }
        #endregion

        #region Required designer variable..
        private System.ComponentModel.IContainer components;
        #endregion

        #region Event Methods...
        void OnResize(object sender, EventArgs e)
        {
        }

        // OnClick Event of Button..
        void OnClickButton(object sender, EventArgs e)
        {
            // With no subscribers the click is dropped silently.
            if(OnButtonClick != null)
                OnButtonClick(sender, e);
        }

        void OnEnterButton(object sender, EventArgs e)
        {
        }

        void OnKeyUpButton(object sender, KeyEventArgs e)
        {
        }

        void OnLeaveButton(object sender, EventArgs e)
        {
        }

        // MouseDownButton event..
        void OnMouseDownButton(object sender, MouseEventArgs e)
        {
            if (OnMouseDown != null)
                OnMouseDown(sender, e);
        }

        // Click button event..
        void OnMouseClickButton(object sender, MouseEventArgs e)
        {
            if (OnMouseClick != null)
                OnMouseClick(sender, e);
        }

        // MouseUpButton event..
        void OnMouseUpButton(object sender, MouseEventArgs e)
        {
            if (OnMouseUp != null)
                OnMouseUp(sender, e);
        }

        #endregion

        #region Designer code starts here..
        public bool IsDefault
        {
            get { return DefaultButton; }
            set { DefaultButton = value; }
        }
        // This method handle all paint related stuff..
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Any exception thrown while drawing is swallowed, and Invalidate queues another paint
            // instead.
            try
            {
                Graphics BGraphics = pevent.Graphics;
                // Clearing first matters because the rounded path leaves the corners unpainted, so
                // they show BackColor.
                BGraphics.Clear(this.BackColor);

                if (this.ButtonBackGroundImage != null)
                    DrawButtonBG(BGraphics);
                else
                    DrawControlBackGround(BGraphics);
                if (!string.IsNullOrEmpty(this.ButtonText))
                    DrawText(BGraphics);
                if (this.Image != null)
                    DrawImage(BGraphics);

                // The focus rectangle is inset 3 px on each side and 1 px top and bottom; for the
                // default 68 x 29 size it is (3, 1, 62, 27).
                if (this.ContainsFocus)
                    ControlPaint.DrawFocusRectangle(BGraphics,
                    new Rectangle(ClientRectangle.X+3, ClientRectangle.Y+1, 
                        ClientRectangle.Width-6, ClientRectangle.Height-2), Color.Gray, 
                        Color.Gray);
            }
            catch
            {
                this.Invalidate();
            }
        }

        void DrawControlBackGround(Graphics BGraphics)
        {
            // One pixel is taken off the width and height so the border on the right and bottom
            // edges stays inside the client area; 68 x 29 gives 67 x 28.
            Rectangle buttonRect = new Rectangle(ClientRectangle.X,
            ClientRectangle.Y,
            ClientRectangle.Width - 1,
            ClientRectangle.Height - 1);

            BGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Pen buttonBorderPen = new Pen(Color.FromArgb(152, 152, 152), 1.5f);
            // Used as the arc bounding box size, so each corner is a quarter circle of radius 5.
            int radius = 10;
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            // Round left top corner
            gPath.AddArc(buttonRect.X, buttonRect.Y, radius, radius, 180, 90);
            // Round right top corner
            gPath.AddArc(buttonRect.X + buttonRect.Width - radius, buttonRect.Y, radius, radius, 270, 90);
            // Round right bottom corner
            gPath.AddArc(buttonRect.X + buttonRect.Width - radius, buttonRect.Y + buttonRect.Height - radius, radius, radius, 0, 90);
            // Round left bottom corner
            gPath.AddArc(buttonRect.X, buttonRect.Y + buttonRect.Height - radius, radius, radius, 90, 90);
            // Draw left line
            gPath.AddLine(buttonRect.X, buttonRect.Y + buttonRect.Height - radius, buttonRect.X, buttonRect.Y + radius / 2);
            // Arcs added to one figure are joined by straight edges, so the four corners plus the
            // left line make the outline; Flatten turns the curves into line segments before
            // filling.
            gPath.Flatten();
            // The gradient runs vertically over the full control height, not the 1 px smaller
            // rectangle.
            System.Drawing.Drawing2D.LinearGradientBrush lGBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), ButtonGradientTopColor, ButtonGradientBottomColor);
            BGraphics.FillPath(lGBrush, gPath);
            BGraphics.DrawPath(buttonBorderPen, gPath);
            // These GDI objects are created and disposed on every paint.
            lGBrush.Dispose();
            gPath.Dispose();
            buttonBorderPen.Dispose();
        }

        void DrawButtonBG(Graphics BGraphics)
        {
            // The image is stretched to the full client area, with no border offset.
            Rectangle GdiButtonRect = new Rectangle(this.ClientRectangle.X,
            this.ClientRectangle.Y,
            this.ClientRectangle.Width,
            this.ClientRectangle.Height);


            if (!this.ButtonEnabled && (this.ButtonDisableImage != null))

                BGraphics.DrawImage(this.ButtonDisableImage, GdiButtonRect);
            else
                BGraphics.DrawImage(this.ButtonBackGroundImage, GdiButtonRect);
        }

        void DrawText(Graphics BGraphics)
        {
            Color BTextColor;

            // Text turns gray only when both Enabled and ButtonEnabled are false.
            if (this.Enabled || ButtonEnabled)
            
                BTextColor = ForeColor;
            
            else
                BTextColor = SystemColors.GrayText;

            SolidBrush brush = new SolidBrush(BTextColor);
            // The measured size is truncated to ints before centring, so fractional widths round
            // down.
            SizeF txt_size = BGraphics.MeasureString(this.Text, this.Font);
            Rectangle rect = GetTextRectangle();
            Point draw_pt = GetCenter(this.TextAlign, rect, (int)txt_size.Width, (int)txt_size.Height);
            BGraphics.DrawString(this.Text, this.Font, brush, draw_pt);
            brush.Dispose();
        }

        void DrawImage(Graphics BGraphics)
        {
            Rectangle rect = GetImageRectangle();
            BGraphics.DrawImage(this.Image, rect);
        }

        /// <summary>
        /// Returns an empty rectangle at the origin when there is no Image, so the layout in
        /// GetTextRectangle then sees zero bounds.
        /// </summary>
        Rectangle GetImageRectangle()
        {
            Rectangle image = new Rectangle(0, 0, 0, 0);

            Image ImageToPaint = this.Image;

            if (ImageToPaint == null)
                return image;

            image.Width = ImageToPaint.Width;
            image.Height = ImageToPaint.Height;

            // The image is aligned within the whole control bounds, not within the text area.
            Rectangle control = new Rectangle(0, 0, this.Width, this.Height);

            // For example, a 16 x 16 image with MiddleLeft on a 68 x 29 control gets offset (0,
            // 6), since (29 - 16) / 2 rounds 6.5 down.
            Point offset = GetCenter(this.ImageAlign, control, ImageToPaint.Width, ImageToPaint.Height);

            image.Offset(offset);

            return image;
        }

        /// <summary>
        /// Returns the top-left point that places a w x h box inside backBounds per the alignment,
        /// shifted by the bounds' Left and Top; integer division rounds down, and a box larger than
        /// the bounds gives negative offsets.
        /// </summary>
        Point GetCenter(ContentAlignment align, Rectangle backBounds, int w, int h)
        {
            Point p = new Point(0, 0);
            switch (align)
            {
                case ContentAlignment.MiddleLeft:
                    p.X = 0;
                    p.Y = (backBounds.Height - h) / 2;
                    break;
                case ContentAlignment.MiddleCenter:
                    // For example, bounds 68 wide and text 40 wide give X = 14.
                    p.X = (backBounds.Width - w) / 2;
                    p.Y = (backBounds.Height - h) / 2;
                    break;
                case ContentAlignment.MiddleRight:
                    p.X = backBounds.Width - w;
                    p.Y = (backBounds.Height - h) / 2;
                    break;
                case ContentAlignment.BottomCenter:
                    p.X = (backBounds.Width - w) / 2;
                    p.Y = backBounds.Height - h;
                    break;
                case ContentAlignment.BottomLeft:
                    p.X = 0;
                    p.Y = backBounds.Height - h;
                    break;
                case ContentAlignment.BottomRight:
                    p.X = backBounds.Width - w;
                    p.Y = backBounds.Height - h;
                    break;
                case ContentAlignment.TopCenter:
                    p.X = (backBounds.Width - w) / 2;
                    p.Y = 0;
                    break;
                case ContentAlignment.TopLeft:
                    p.X = 0;
                    p.Y = 0;
                    break;
                case ContentAlignment.TopRight:
                    p.X = backBounds.Width - w;
                    p.Y = 0;
                    break;
            }
            // Offsetting by the bounds origin lets the caller pass the sub-rectangle from
            // GetTextRectangle rather than the whole control.
            p.X += backBounds.Left;
            p.Y += backBounds.Top;
            return p;
        }

        /// <summary>
        /// The text gets the part of the control beside, above or below the image according to
        /// ImageAlign. For example, a 16 x 16 TopCenter image on 68 x 29 sits at (26, 0), leaving
        /// text the area (0, 16, 68, 13).
        /// </summary>
        Rectangle GetTextRectangle()
        {
            Rectangle text;

            Rectangle image = GetImageRectangle();
            text = new Rectangle(0, 0, 0, 0);
            switch (this.ImageAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    text = new Rectangle(0, image.Bottom, this.Width, this.Height - image.Bottom);
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    text = new Rectangle(0, 0, this.Width, image.Top);
                    break;
                case ContentAlignment.MiddleLeft:
                    text = new Rectangle(image.Right, 0, this.Width - image.Right, this.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    // MiddleCenter is handled like the top row, so the text area starts below the
                    // image.
                    text = new Rectangle(0, image.Bottom, this.Width, this.Height - image.Bottom);
                    break;
                case ContentAlignment.MiddleRight:
                    text = new Rectangle(0, 0, image.Left, this.Height);
                    break;
            }
            return text;

        }

        // Clear manageded resouce
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the tooltip added in the constructor.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The base call runs whether or not disposing is true, so the underlying Button is
            // always cleaned up.
            base.Dispose(disposing);
        }

        // InitializeComponent..
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AACommandButton
            // 
            this.BackColor = System.Drawing.Color.FromArgb(210, 210, 190);
            this.Name = "runScenario";
            this.Size = new System.Drawing.Size(68, 29);    
            this.Click += new System.EventHandler(this.OnClickButton);
            this.Enter += new System.EventHandler(this.OnEnterButton);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpButton);
            this.Leave += new System.EventHandler(this.OnLeaveButton);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClickButton);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownButton);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpButton);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
