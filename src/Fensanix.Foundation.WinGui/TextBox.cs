/*
 * Wraps a borderless WinForms TextBox in a Panel that paints a rounded border and background, with
 * the border color switching when the inner box gains or loses focus. Two optional icon
 * PictureBoxes sit at the right edge. Resize and the two Show setters run AdjustLayout, which
 * sizes the icons from the panel height and narrows the inner box to make room. Nearly every
 * public member and event forwards to the inner box. Because these members hide the Control ones
 * rather than override them, calls through a Control or Panel reference reach the panel instead.
 */
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.WinGui.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public class TextBox : Panel, ILocalizable
    {
        public TextBox()
        {
            // The panel paints itself. ResizeRedraw repaints the border after every size change,
            // and double buffering smooths the full repaint that each focus change triggers.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            // Keeps the docked inner box BORDER_INSET pixels from every edge so it does not cover
            // the painted border.
            Padding = new Padding(BORDER_INSET);

            m_textBox = new System.Windows.Forms.TextBox();
            m_textBox.Parent = this;
            m_textBox.Dock = DockStyle.Fill;
            m_textBox.BorderStyle = BorderStyle.None;
            // Focus changes only invalidate the panel. OnPaint then reads m_textBox.Focused to
            // choose the border color.
            m_textBox.GotFocus += TextBox_GotFocus;
            m_textBox.LostFocus += TextBox_LostFocus;

            m_pictureBox = new PictureBox();
            m_pictureBox.Parent = this;
            m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            // The first icon starts with the Filter resource image, while the second has none
            // until SecondaryNotificationImage is set. Both start hidden.
            m_pictureBox.Image = Properties.Resources.Filter;
            m_pictureBox.Visible = false;

            m_pictureBox2 = new PictureBox();
            m_pictureBox2.Parent = this;
            m_pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox2.Visible = false;

            Resize += TextBox_Resize;
        }

        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            Invalidate();
        }

        [Category("Appearance")]
        [DefaultValue(RoundedCorners.All)]
        public RoundedCorners RoundedCorners
        {
            get { return m_roundedCorners; }
            set
            {
                m_roundedCorners = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BorderColorFocused
        {
            get { return m_borderColorFocused; }
            set
            {
                m_borderColorFocused = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A Width or Height of 1 or less would give an empty or negative bounds rectangle, so
        /// nothing is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Width <= 1 || Height <= 1)
            {
                return;
            }

            Graphics graphics = e.Graphics;
            // Clears the whole area first, so the parts outside the rounded corners show the color
            // that RoundedRectanglePainter resolves for this control.
            graphics.Clear(RoundedRectanglePainter.ResolveBackgroundColor(this));
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // One pixel smaller than the client size, so the 1-pixel pen on the right and bottom
            // edges stays inside the control.
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = RoundedRectanglePainter.CreatePath(bounds, RoundedCornerRadius, m_roundedCorners))
            {
                // BackColor here is this class's own property, which is the inner box's color, so
                // the fill matches the editing area.
                using (SolidBrush backgroundBrush = new SolidBrush(BackColor))
                {
                    graphics.FillPath(backgroundBrush, path);
                }

                // Inflating by 0 keeps the same rectangle. The border path uses a radius one
                // smaller than the fill, 9 with the default 10, and never below 0.
                using (Pen borderPen = new Pen(m_textBox.Focused ? m_borderColorFocused : m_borderColor, 1))
                using (GraphicsPath borderPath = RoundedRectanglePainter.CreatePath(
                    Rectangle.Inflate(bounds, 0, 0),
                    Math.Max(0, RoundedCornerRadius - 1),
                    m_roundedCorners))
                {
                    graphics.DrawPath(borderPen, borderPath);
                }
            }
        }

        private void TextBox_Resize(object sender, EventArgs e)
        {
            AdjustLayout();
        }

        private void AdjustLayout()
        {
            // Returns until all three child controls exist.
            if (m_textBox == null || m_pictureBox == null || m_pictureBox2 == null)
            {
                return;
            }

            // The icons are square, Height minus BORDER_INSET on a side, and take the inner box's
            // background color.
            m_pictureBox.Size = new Size(Height - BORDER_INSET, Height - BORDER_INSET);
            m_pictureBox.BackColor = BackColor;

            m_pictureBox2.Size = new Size(Height - BORDER_INSET, Height - BORDER_INSET);
            m_pictureBox2.BackColor = BackColor;

            // Icons are placed right to left starting from x, each followed by a BORDER_INSET gap.
            // Example: with Width 200, Height 30 and both icons visible, each icon is 26 px. The
            // first goes at (166, 2) and x becomes 166. The second goes at (136, 2) and x becomes
            // 136. The inner box then docks left with a width of 136 - 8 = 128.
            int x = Width - BORDER_INSET;

            if (m_pictureBox.Visible)
            {
                m_pictureBox.Location = new Point(x - m_pictureBox.Width - BORDER_INSET, BORDER_INSET / 2);
                x -= m_pictureBox.Width + BORDER_INSET;
            }

            if (m_pictureBox2.Visible)
            {
                m_pictureBox2.Location = new Point(x - m_pictureBox2.Width - BORDER_INSET, BORDER_INSET / 2);
                x -= m_pictureBox2.Width + BORDER_INSET;
            }

            // With any icon shown, the inner box docks left at a fixed width. With no icon shown,
            // it fills the padded area.
            if (m_pictureBox.Visible || m_pictureBox2.Visible)
            {
                m_textBox.Dock = DockStyle.Left;
                m_textBox.Width = x - 2 * BORDER_INSET;
            }
            else
            {
                m_textBox.Dock = DockStyle.Fill;
            }

            RefreshTextLayout();
        }

        public void RefreshTextLayout()
        {
            // Only multiline boxes need this step. The flag turns away nested calls while the
            // toggle below is in progress.
            if (m_isRefreshingTextLayout || m_textBox == null || !m_textBox.Multiline)
            {
                return;
            }

            m_isRefreshingTextLayout = true;
            try
            {
                // Switching Multiline off and back on makes the inner box reapply its multiline
                // setup at its current size.
                m_textBox.Multiline = false;
                m_textBox.Multiline = true;
            }
            finally
            {
                // Clears the flag even if the toggle throws, so later calls are not blocked.
                m_isRefreshingTextLayout = false;
            }
        }

        /// <summary>
        /// A visibility change relayouts at once. Replacing NotificationImage does not, because the
        /// icon size depends only on Height.
        /// </summary>
        public bool ShowNotification
        {
            get { return m_pictureBox.Visible; }
            set
            { m_pictureBox.Visible = value; AdjustLayout(); }
        }

        public Image DefaultNotificationImage
        {
            get { return Properties.Resources.Filter; }
        }

        public Image NotificationImage
        {
            get { return m_pictureBox.Image; }
            set { m_pictureBox.Image = value; }
        }

        public bool ShowSecondaryNotification
        {
            get { return m_pictureBox2.Visible; }
            set
            { m_pictureBox2.Visible = value; AdjustLayout(); }
        }

        public Image SecondaryNotificationImage
        {
            get { return m_pictureBox2.Image; }
            set { m_pictureBox2.Image = value; }
        }

        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return m_localizationKey; }
            set { m_localizationKey = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return m_textBox.TextAlign; }
            set { m_textBox.TextAlign = value; }
        }

        /// <summary>
        /// Hides Control.Text, so reading Text through a Control reference returns the panel's own
        /// text, not what the user typed.
        /// </summary>
        public string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        public int MaxLength
        {
            get { return m_textBox.MaxLength; }
            set { m_textBox.MaxLength = value; }
        }

        public bool ReadOnly
        {
            get { return m_textBox.ReadOnly; }
            set { m_textBox.ReadOnly = value; }
        }

        public bool Multiline
        {
            get { return m_textBox.Multiline; }
            set { m_textBox.Multiline = value; }
        }

        /// <summary>
        /// Handlers are attached directly to the inner box, so the sender they receive is the inner
        /// TextBox, not this panel.
        /// </summary>
        public event EventHandler TextChanged
        {
            add { m_textBox.TextChanged += value; }
            remove { m_textBox.TextChanged -= value; }
        }

        public event KeyEventHandler KeyDown
        {
            add { m_textBox.KeyDown += value; }
            remove { m_textBox.KeyDown -= value; }
        }

        public event KeyPressEventHandler KeyPress
        {
            add { m_textBox.KeyPress += value; }
            remove { m_textBox.KeyPress -= value; }
        }

        public event EventHandler Enter
        {
            add { m_textBox.Enter += value; }
            remove { m_textBox.Enter -= value; }
        }

        public event KeyEventHandler KeyUp
        {
            add { m_textBox.KeyUp += value; }
            remove { m_textBox.KeyUp -= value; }
        }

        public event EventHandler Click
        {
            add { m_textBox.Click += value; }
            remove { m_textBox.Click -= value; }
        }

        public event MouseEventHandler MouseDown
        {
            add { m_textBox.MouseDown += value; }
            remove { m_textBox.MouseDown -= value; }
        }

        public event MouseEventHandler MouseUp
        {
            add { m_textBox.MouseUp += value; }
            remove { m_textBox.MouseUp -= value; }
        }

        public event MouseEventHandler MouseClick
        {
            add { m_textBox.MouseClick += value; }
            remove { m_textBox.MouseClick -= value; }
        }

        public event EventHandler MouseEnter
        {
            add { m_textBox.MouseEnter += value; }
            remove { m_textBox.MouseEnter -= value; }
        }

        public ScrollBars ScrollBars
        {
            get { return m_textBox.ScrollBars; }
            set { m_textBox.ScrollBars = value; }
        }

        public new Font Font
        {
            get { return m_textBox.Font; }
            set { m_textBox.Font = value; }
        }

        public new Color ForeColor
        {
            get { return m_textBox.ForeColor; }
            set { m_textBox.ForeColor = value; }
        }

        /// <summary>
        /// AdjustLayout and OnPaint both use this value. The icons keep their old color until
        /// AdjustLayout runs again.
        /// </summary>
        public new Color BackColor
        {
            get { return m_textBox.BackColor; }
            set { m_textBox.BackColor = value; }
        }

        public new BorderStyle BorderStyle
        {
            get { return m_textBox.BorderStyle; }
            // Assignments are discarded, so the inner box keeps BorderStyle.None from the
            // constructor and only the painted border shows.
            set { }
        }

        public bool WordWrap
        {
            get { return m_textBox.WordWrap; }
            set { m_textBox.WordWrap = value; }
        }

        public string SelectedText
        {
            get { return m_textBox.SelectedText; }
            set { m_textBox.SelectedText = value; }
        }

        public int SelectionStart
        {
            get { return m_textBox.SelectionStart; }
            set { m_textBox.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return m_textBox.SelectionLength; }
            set { m_textBox.SelectionLength = value; }
        }

        public CharacterCasing CharacterCasing
        {
            get { return m_textBox.CharacterCasing; }
            set { m_textBox.CharacterCasing = value; }
        }

        public char PasswordChar
        {
            get { return m_textBox.PasswordChar; }
            set { m_textBox.PasswordChar = value; }
        }

        public string[] Lines
        {
            get { return m_textBox.Lines; }
            set { m_textBox.Lines = value; }
        }

        public new bool Focused
        {
            get { return m_textBox.Focused; }
        }

        public new string Name
        {
            get { return m_textBox.Name; }
            set
            {
                // The panel gets a uia_-prefixed name while the inner box keeps the given one. The
                // getter returns the inner name, so Name reads back as it was assigned.
                base.Name = "uia_" + value;
                m_textBox.Name = value;
            }
        }

        public new bool Focus()
        {
            // Records the inner box's name in Utilities.ControlToFocus before focusing, then
            // returns the inner box's Focus result.
            Utilities.ControlToFocus = Name;
            return m_textBox.Focus();
        }

        public void AppendText(string text)
        {
            m_textBox.AppendText(text);
        }

        public bool CanUndo
        {
            get { return m_textBox.CanUndo; }
        }

        public void Undo()
        {
            m_textBox.Undo();
        }

        public void Clear()
        {
            m_textBox.Clear();
        }

        public void ClearUndo()
        {
            m_textBox.ClearUndo();
        }

        public void SelectAll()
        {
            m_textBox.SelectAll();
        }

        /// <summary>
        /// Gives callers the inner control itself, for members this wrapper does not forward.
        /// </summary>
        public Control EditorControl
        {
            get { return m_textBox; }
        }


        new public Object Tag
        {
            get { return m_textBox.Tag; }
            set { m_textBox.Tag = value; }
        }

        /// <summary>
        /// Default corner radius in pixels. Derived classes may override it, and the border path
        /// uses a radius one less.
        /// </summary>
        protected virtual int RoundedCornerRadius
        {
            get { return 10; }
        }

        /// <summary>
        /// Padding on all sides, the icon size reduction and the gap between icons, all in pixels.
        /// </summary>
        private const int BORDER_INSET = 4;

        private string m_localizationKey;
        private System.Windows.Forms.TextBox m_textBox;
        private PictureBox m_pictureBox;
        private PictureBox m_pictureBox2;
        private RoundedCorners m_roundedCorners = RoundedCorners.All;
        /// <summary>
        /// The default border colors use the same HTML values as the non-focused and focused border
        /// colors in StylesBase.ButtonBase.
        /// </summary>
        private Color m_borderColor = ColorTranslator.FromHtml("#BCC3CA");
        private Color m_borderColorFocused = ColorTranslator.FromHtml("#0064D9");
        /// <summary>
        /// Re-entry guard for RefreshTextLayout.
        /// </summary>
        private bool m_isRefreshingTextLayout;
    }
}
