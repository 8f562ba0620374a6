/*
 * Replaces the standard Windows frame with a borderless form that draws its own title bar, border
 * and caption buttons. Dragging the header label or picture boxes moves the form through a shared
 * set of drag fields. WndProc turns the outer 5 pixels into resize zones. DisplayRectangle and
 * SetClientSize both reserve the same 4-pixel side and bottom margins and the 24-pixel top strip
 * for the header. Each caption button keeps its base image index in Tag, and its mouse handlers
 * add an offset to that index to show the hover and pressed images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Fensanix.Foundation.Globalization;

#pragma warning disable SA1600

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Adjusted SboForm with Completly Custom Interface
    /// </summary>
    public class Form : System.Windows.Forms.Form, ILocalizable
    {
        #region Members
        
        /// <summary>
        /// Set while the left button is held down on a drag surface; CheckMovement moves the form
        /// only while this is true.
        /// </summary>
        private bool m_blnMoving;
        /// <summary>
        /// Pointer position at press time, relative to the control that was pressed, used as the
        /// fixed anchor for the drag delta.
        /// </summary>
        private int m_mouseDownX;
        private int m_mouseDownY;
        private string m_localizationKey;
        /// <summary>
        /// Assigned once in the constructor and exposed read-only through UniqueID.
        /// </summary>
        private Guid m_uniqueID;
        /// <summary>
        /// The three pens draw the nested border rectangles in OnPaint, from the outer edge inward.
        /// </summary>
        private Pen m_borderPen = new Pen(Color.FromArgb(211, 211, 211));
        private Pen m_borderPen2 = new Pen(Color.FromArgb(174, 174, 174));
        private Pen m_borderPen3 = new Pen(Color.FromArgb(255, 255, 255), 2);
        private Localizer m_localizer;
        private const int CornerRegionRadius = 9;

        /// <summary>
        /// Client rectangle last applied by AdjustFormRegion; OnPaint draws the border from this
        /// value, not from the live ClientRectangle.
        /// </summary>
        private System.Drawing.Rectangle m_clientRect;
        
        #region Resize
        //Resize intersect parts values
        private const int WM_NCHITTEST = 0x84;
        /// <summary>
        /// Standard Win32 hit-test codes returned from WM_NCHITTEST, so Windows runs its own edge
        /// and corner resize loop.
        /// </summary>
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        #endregion
       

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Form()
        {
            // Generated before InitializeComponent, so the identifier exists before any designer
            // code runs.
            this.m_uniqueID = System.Guid.NewGuid();
            this.InitializeComponent();
            // The designer sets these tags to strings, but the mouse handlers cast Tag to int.
            // These lines replace them with the boxed base ImageIndex values 0, 3 and 6, and must
            // run after InitializeComponent.
            m_lblTitleBarClose.Tag = m_lblTitleBarClose.ImageIndex;
            m_lblTitleBarMaximize.Tag = m_lblTitleBarMaximize.ImageIndex;
            m_lblTitleBarMinimize.Tag = m_lblTitleBarMinimize.ImageIndex;
            // Enables transparent BackColor values for this form.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        #region Moving of the window

        /// <summary>
        /// The header label and the picture boxes all route to the same three drag helpers, so any
        /// of them can serve as the drag handle.
        /// </summary>
        private void m_lblHeader_MouseDown(object sender, MouseEventArgs e)
        {
            this.RememberMouseMove(e);
        }

        private void m_lblHeader_MouseUp(object sender, MouseEventArgs e)
        {
            this.EndMouseMove(e);
        }

        private void m_lblHeader_MouseMove(object sender, MouseEventArgs e)
        {
            this.CheckMovement(e);
        }

        private void m_pictureBoxCenter_MouseDown(object sender, MouseEventArgs e)
        {
            this.RememberMouseMove(e);
        }

        private void m_pictureBoxCenter_MouseUp(object sender, MouseEventArgs e)
        {
            this.EndMouseMove(e);
        }

        private void m_pictureBoxCenter_MouseMove(object sender, MouseEventArgs e)
        {
            this.CheckMovement(e);
        }

        private void m_pictureBoxLeftBit_MouseDown(object sender, MouseEventArgs e)
        {
            this.RememberMouseMove(e);
        }

        private void m_pictureBoxLeftBit_MouseUp(object sender, MouseEventArgs e)
        {
            this.EndMouseMove(e);
        }

        private void m_pictureBoxLeftBit_MouseMove(object sender, MouseEventArgs e)
        {
            this.CheckMovement(e);
        }

        private void m_pictureBoxRightBit_MouseDown(object sender, MouseEventArgs e)
        {
            this.RememberMouseMove(e);
        }

        private void m_pictureBoxRightBit_MouseUp(object sender, MouseEventArgs e)
        {
            this.EndMouseMove(e);
        }

        private void m_pictureBoxRightBit_MouseMove(object sender, MouseEventArgs e)
        {
            this.CheckMovement(e);
        }


        /// <summary>
        /// records current location of mouse for drag operations
        /// </summary>
        /// <param name="e"></param>
        private void RememberMouseMove(MouseEventArgs e)
        {
            // Only the left button starts a drag; right or middle presses leave the drag state
            // unchanged.
            if (e.Button == MouseButtons.Left)
            {
                this.m_blnMoving = true;
                this.m_mouseDownX = e.X;
                this.m_mouseDownY = e.Y;
            }
        }


        /// <summary>
        /// resets flag for drag operations
        /// </summary>
        /// <param name="e"></param>
        private void EndMouseMove(MouseEventArgs e)
        {
            // Only releasing the left button ends the drag.
            if (e.Button == MouseButtons.Left)
            {
                this.m_blnMoving = false;
            }
        }


        /// <summary>
        /// checks for mouse movement when flag is set
        /// </summary>
        /// <param name="e"></param>
        private void CheckMovement(MouseEventArgs e)
        {
            // The offset is measured relative to the pressed control, which moves with the form.
            // The pointer therefore returns to the anchor after each move. Example: press at
            // (10,5), move to (15,5), and the form shifts 5 pixels right.
            if (this.m_blnMoving)
            {
                Point p = new Point();
                p.X = this.Location.X + (e.X - this.m_mouseDownX);
                p.Y = this.Location.Y + (e.Y - this.m_mouseDownY);
                this.Location = p;
                // Refresh and DoEvents repaint the form at once, so it keeps up with the pointer
                // during the drag.
                this.Refresh();
                Application.DoEvents();
            }
        }
        #endregion

        #region Interface Implementations

        public virtual Fensanix.Foundation.Globalization.Localizer ScreenLocalizer
        {
            get { return this.m_localizer; }
            set { this.m_localizer = value; }
        }

        public Guid UniqueID
        {
            get { return m_uniqueID; }
        }

        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return this.m_localizationKey; }
            set { this.m_localizationKey = value; }
        }
        #endregion

        private void m_pictureBoxCenter_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click toggling is ignored when MaximizeBox is false, matching the hidden
            // maximize button.
            if (!this.MaximizeBox)
            {
                return;
            }
            // A minimized form matches neither case and is left unchanged.
            switch (this.WindowState)
            {
                case FormWindowState.Normal:
                    this.WindowState = FormWindowState.Maximized;
                    break;
                case FormWindowState.Maximized:
                    this.WindowState = FormWindowState.Normal;
                    break;
            }
        }

        public override System.Drawing.Rectangle DisplayRectangle
        {
            get
            {
                System.Drawing.Rectangle rect = base.DisplayRectangle;
                // Insets the layout area by 4 pixels on the left, right and bottom and by 24
                // pixels at the top, so docked child controls stay clear of the border and header.
                // Example: a 640x480 base rectangle becomes (4,24) with size 632x452.
                return new System.Drawing.Rectangle(rect.Left + 4, rect.Top + 24, rect.Width - 8, rect.Height - 28);
            }
        }      

        #region Resize
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Three nested outlines form the frame. The outer two are 1 pixel wide and the inner
            // one is 2 pixels wide. Before the first size or visibility update, m_clientRect is
            // empty.
            e.Graphics.DrawRectangle(m_borderPen, new Rectangle(this.m_clientRect.X, this.m_clientRect.Y, this.m_clientRect.Width - 1, this.m_clientRect.Height - 1));
            e.Graphics.DrawRectangle(m_borderPen2, new Rectangle(this.m_clientRect.X + 1, this.m_clientRect.Y + 1, this.m_clientRect.Width - 3, this.m_clientRect.Height - 3));
            e.Graphics.DrawRectangle(m_borderPen3, new Rectangle(this.m_clientRect.X + 3, this.m_clientRect.Y + 3, this.m_clientRect.Width - 6, this.m_clientRect.Height - 6));
            
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Keeps the header panel 4 pixels in from each side. Example: a form 640 pixels wide
            // gets a 632-pixel header.
            this.m_panelhead.Width = this.Width-8;
            // Updates the stored rectangle and repaints only when the client area actually
            // changed.
            if (this.m_clientRect != this.ClientRectangle)
            {
                AdjustFormRegion();
            }
            base.OnSizeChanged(e);
        }

        private void AdjustFormRegion()
        {   
            this.m_clientRect = this.ClientRectangle;
            // Invalidate forces OnPaint to redraw the border at the new size.
            this.Invalidate();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after the base Shown handling, so Shown subscribers have already been called.
            Utilities.SetForeground(this);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                // Syncs the caption buttons with MinimizeBox and MaximizeBox each time the form
                // becomes visible, so changes to those properties while hidden take effect.
                this.m_lblTitleBarMinimize.Visible = this.MinimizeBox;
                this.m_lblTitleBarMaximize.Visible = this.MaximizeBox;
                if (this.m_clientRect != this.ClientRectangle)
                {
                    AdjustFormRegion();
                }
            }
            base.OnVisibleChanged(e);
        }
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first. Its hit-test result stays in place for points away from
            // the edges and when MaximizeBox is false, in which case the form cannot be resized by
            // mouse.
            base.WndProc(ref m);
            if (this.MaximizeBox)
            {
                if (m.Msg == WM_NCHITTEST)
                {
                    // Get the point coordinates for the hit test
                    Point ClientPoint = new Point((short)(m.LParam.ToInt64() & 0xFFFF), (short)((m.LParam.ToInt64() >> 16) & 0xFFFF));
                    // LParam holds signed 16-bit screen coordinates, so the short casts keep
                    // negative values on monitors left of or above the primary one. Both are then
                    // converted to client coordinates.
                    ClientPoint = this.PointToClient(ClientPoint);

                    // A 5-pixel band on each edge becomes a resize zone, and corners take
                    // priority. Example: on a 640x480 client area, (637,2) gives HTTOPRIGHT
                    // because 637 >= 635 and 2 <= 5.
                    if (ClientPoint.X <= 5)
                    {
                        if (ClientPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPLEFT;
                        else if (ClientPoint.Y >= (this.ClientSize.Height - 5))
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        else m.Result = (IntPtr)HTLEFT;
                    }
                    else if (ClientPoint.X >= (ClientSize.Width - 5))
                    {
                        if (ClientPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPRIGHT;
                        else if (ClientPoint.Y >= (ClientSize.Height - 5))
                            m.Result = (IntPtr)HTBOTTOMRIGHT;
                        else m.Result = (IntPtr)HTRIGHT;
                    }
                    else if (ClientPoint.Y <= 5) m.Result = (IntPtr)HTTOP;
                    else if (ClientPoint.Y >= (ClientSize.Height - 5)) m.Result = (IntPtr)HTBOTTOM;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the size of the SBO Form relative to the client size.
        /// </summary>
        /// <param name="size"></param>
        public void SetClientSize(Size size)
        {
            // Adds the frame margins used by DisplayRectangle: 4+4 horizontally and 24+4
            // vertically. Example: requesting 200x100 yields a client size of 208x128.
            this.ClientSize = new Size(size.Width + 8, size.Height + 28);
        }

        private void Form_TextChanged(object sender, EventArgs e)
        {
            // The built-in caption is not drawn because the border style is None, so the title
            // text is mirrored onto the header label.
            this.m_lblHeader.Text = this.Text;
        }

        private void m_lblHeader_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the title text behaves the same as double-clicking the header
            // background.
            this.m_pictureBoxCenter_MouseDoubleClick(sender, e);
        }

        #region Header Title Bar methods
        private void m_lblTitleBar_MouseEnter(object sender, EventArgs e)
        {
            System.Windows.Forms.Label lab = (System.Windows.Forms.Label)sender;
            // By the image list key names, Tag+1 is the hovered image and Tag+2 the pressed image
            // of the same button. Example: the maximize button uses 3, 4 and 5.
            lab.ImageIndex = (int)lab.Tag + 1;
        }

        private void m_lblTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Label lab = (System.Windows.Forms.Label)sender;
            lab.ImageIndex = (int)lab.Tag + 2;
        }

        private void m_lblTitleBar_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Label lab = (System.Windows.Forms.Label)sender;
            // Returns to the hover image, because the pointer is still over the button after
            // release.
            lab.ImageIndex = (int)lab.Tag + 1;
        }

        private void m_lblTitleBar_MouseLeave(object sender, EventArgs e)
        {
            System.Windows.Forms.Label lab = (System.Windows.Forms.Label)sender;
            // Restores the normal image stored in Tag by the constructor.
            lab.ImageIndex = (int)lab.Tag;
        }

        private void m_lblTitleBarMinimize_Click(object sender, EventArgs e)
        {
            // Guarded because the button label is only hidden, not disabled, when MinimizeBox is
            // false.
            if (this.MinimizeBox)
            {
                this.WindowState = FormWindowState.Minimized;    
            }
        }

        /// <summary>
        /// Any state other than Normal, including Minimized, restores the form to Normal.
        /// </summary>
        private void m_lblTitleBarMaximize_Click(object sender, EventArgs e)
        {
            if (this.MaximizeBox)
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                }
            }
        }

        private void m_lblTitleBarClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Sets visibility of the header.
        /// </summary>
        /// <param name="visible">Visibility.</param>
        public virtual void SetHeaderVisible(bool visible)
        {
            this.m_panelhead.Visible = visible;
            // 19 matches the header height set in the designer. A hidden header collapses to zero
            // height.
            this.m_panelhead.Height = visible ? 19 : 0;
        }

        /// <summary>
        /// sets Form enabled or disabled
        /// </summary>
        /// <param name="enabled"></param>
        public void SetFormEnabled(bool enabled)
        {
            // When called from a worker thread, Invoke re-enters this method on the UI thread and
            // blocks until it has run.
            if (this.InvokeRequired)
            {
                SetFormEnabledCallback d = new SetFormEnabledCallback(SetFormEnabled);
                this.Invoke(d, new object[] { enabled });
            }

            else
            {
                this.Enabled = enabled;
            }
        }

        /// <summary>
        /// delegate for disabling the form
        /// </summary>
        /// <param name="enabled"></param>
        private delegate void SetFormEnabledCallback(bool enabled);

        /// <summary>
        /// Disposing the components container also disposes the two header image lists, which were
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_imageListHeader;
        private System.Windows.Forms.Label m_lblHeader;
        private System.Windows.Forms.Label m_lblTitleBarMinimize;
        private System.Windows.Forms.Label m_lblTitleBarMaximize;
        private System.Windows.Forms.Label m_lblTitleBarClose;
        private System.Windows.Forms.Panel m_panelhead;
        private System.Windows.Forms.ImageList m_imageListHeaderBackground;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form));
            this.m_imageListHeader = new System.Windows.Forms.ImageList(this.components);
            this.m_imageListHeaderBackground = new System.Windows.Forms.ImageList(this.components);
            this.m_panelhead = new System.Windows.Forms.Panel();
            this.m_lblHeader = new System.Windows.Forms.Label();
            this.m_lblTitleBarMinimize = new System.Windows.Forms.Label();
            this.m_lblTitleBarMaximize = new System.Windows.Forms.Label();
            this.m_lblTitleBarClose = new System.Windows.Forms.Label();
            this.m_panelhead.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imageListHeader
            // 
            this.m_imageListHeader.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListHeader.ImageStream")));
            this.m_imageListHeader.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListHeader.Images.SetKeyName(0, "TitleBarClose.PNG");
            this.m_imageListHeader.Images.SetKeyName(1, "TitleBarCloseHovered.PNG");
            this.m_imageListHeader.Images.SetKeyName(2, "TitleBarClosePressed.png");
            this.m_imageListHeader.Images.SetKeyName(3, "TitleBarMaximize.PNG");
            this.m_imageListHeader.Images.SetKeyName(4, "TitleBarMaximizeHovered.PNG");
            this.m_imageListHeader.Images.SetKeyName(5, "TitleBarMaximizePressed.png");
            this.m_imageListHeader.Images.SetKeyName(6, "TitleBarMinimize.PNG");
            this.m_imageListHeader.Images.SetKeyName(7, "TitleBarMinimizeHovered.PNG");
            this.m_imageListHeader.Images.SetKeyName(8, "TitleBarMinimizePressed.PNG");
            // 
            // m_imageListHeaderBackground
            // 
            this.m_imageListHeaderBackground.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListHeaderBackground.ImageStream")));
            this.m_imageListHeaderBackground.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListHeaderBackground.Images.SetKeyName(0, "TitleBarBackground.PNG");
            // 
            // m_panelhead
            // 
            this.m_panelhead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelhead.BackColor = System.Drawing.Color.Transparent;
            this.m_panelhead.BackgroundImage = Fensanix.Foundation.WinGui.Sbo.Properties.Resources.TitleBarBackground;
            this.m_panelhead.Controls.Add(this.m_lblHeader);
            this.m_panelhead.Controls.Add(this.m_lblTitleBarMinimize);
            this.m_panelhead.Controls.Add(this.m_lblTitleBarMaximize);
            this.m_panelhead.Controls.Add(this.m_lblTitleBarClose);
            this.m_panelhead.Location = new System.Drawing.Point(4, 4);
            this.m_panelhead.Name = "m_panelhead";
            this.m_panelhead.Padding = new System.Windows.Forms.Padding(3, 1, 0, 3);
            this.m_panelhead.Size = new System.Drawing.Size(632, 19);
            this.m_panelhead.TabIndex = 14;
            // 
            // m_lblHeader
            // 
            this.m_lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.m_lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblHeader.ForeColor = System.Drawing.Color.Black;
            this.m_lblHeader.Location = new System.Drawing.Point(3, 1);
            this.m_lblHeader.Name = "m_lblHeader";
            this.m_lblHeader.Size = new System.Drawing.Size(582, 15);
            this.m_lblHeader.TabIndex = 5;
            this.m_lblHeader.Text = "SboForm";
            this.m_lblHeader.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_lblHeader_MouseDoubleClick);
            this.m_lblHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lblHeader_MouseDown);
            this.m_lblHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_lblHeader_MouseMove);
            this.m_lblHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_lblHeader_MouseUp);
            // 
            // m_lblTitleBarMinimize
            // 
            this.m_lblTitleBarMinimize.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTitleBarMinimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_lblTitleBarMinimize.ImageIndex = 6;
            this.m_lblTitleBarMinimize.ImageList = this.m_imageListHeader;
            this.m_lblTitleBarMinimize.Location = new System.Drawing.Point(585, 1);
            this.m_lblTitleBarMinimize.Name = "m_lblTitleBarMinimize";
            this.m_lblTitleBarMinimize.Size = new System.Drawing.Size(16, 15);
            this.m_lblTitleBarMinimize.TabIndex = 20;
            this.m_lblTitleBarMinimize.Tag = "6";
            this.m_lblTitleBarMinimize.Click += new System.EventHandler(this.m_lblTitleBarMinimize_Click);
            this.m_lblTitleBarMinimize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseDown);
            this.m_lblTitleBarMinimize.MouseEnter += new System.EventHandler(this.m_lblTitleBar_MouseEnter);
            this.m_lblTitleBarMinimize.MouseLeave += new System.EventHandler(this.m_lblTitleBar_MouseLeave);
            this.m_lblTitleBarMinimize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseUp);
            // 
            // m_lblTitleBarMaximize
            // 
            this.m_lblTitleBarMaximize.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTitleBarMaximize.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_lblTitleBarMaximize.ImageIndex = 3;
            this.m_lblTitleBarMaximize.ImageList = this.m_imageListHeader;
            this.m_lblTitleBarMaximize.Location = new System.Drawing.Point(601, 1);
            this.m_lblTitleBarMaximize.Name = "m_lblTitleBarMaximize";
            this.m_lblTitleBarMaximize.Size = new System.Drawing.Size(16, 15);
            this.m_lblTitleBarMaximize.TabIndex = 22;
            this.m_lblTitleBarMaximize.Tag = "3";
            this.m_lblTitleBarMaximize.Click += new System.EventHandler(this.m_lblTitleBarMaximize_Click);
            this.m_lblTitleBarMaximize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseDown);
            this.m_lblTitleBarMaximize.MouseEnter += new System.EventHandler(this.m_lblTitleBar_MouseEnter);
            this.m_lblTitleBarMaximize.MouseLeave += new System.EventHandler(this.m_lblTitleBar_MouseLeave);
            this.m_lblTitleBarMaximize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseUp);
            // 
            // m_lblTitleBarClose
            // 
            this.m_lblTitleBarClose.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTitleBarClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_lblTitleBarClose.ImageIndex = 0;
            this.m_lblTitleBarClose.ImageList = this.m_imageListHeader;
            this.m_lblTitleBarClose.Location = new System.Drawing.Point(617, 1);
            this.m_lblTitleBarClose.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.m_lblTitleBarClose.Name = "m_lblTitleBarClose";
            this.m_lblTitleBarClose.Size = new System.Drawing.Size(15, 15);
            this.m_lblTitleBarClose.TabIndex = 21;
            this.m_lblTitleBarClose.Tag = "0";
            this.m_lblTitleBarClose.Click += new System.EventHandler(this.m_lblTitleBarClose_Click);
            this.m_lblTitleBarClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseDown);
            this.m_lblTitleBarClose.MouseEnter += new System.EventHandler(this.m_lblTitleBar_MouseEnter);
            this.m_lblTitleBarClose.MouseLeave += new System.EventHandler(this.m_lblTitleBar_MouseLeave);
            this.m_lblTitleBarClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_lblTitleBar_MouseUp);
            // 
            // Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.m_panelhead); 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SboForm";
            this.TextChanged += new System.EventHandler(this.Form_TextChanged);
            this.m_panelhead.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
