/*
 * Wraps a standard Windows Forms text box inside a Panel so that a square image can be shown at
 * the right edge, next to the editing area. The constructor creates the inner text box and a
 * hidden picture box once. AdjustLayout resizes the picture and shows or hides it on every resize
 * and on every change of ShowNotification. Most text, selection, appearance and event members
 * forward to the inner text box. Name and Focus also keep state: the panel gets a prefixed name,
 * and Focus stores the control's name in Utilities.ControlToFocus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui
{
    public class TextBox : Panel, ILocalizable
    {
        /// <summary>
        /// This value is stored only for ILocalizable; this class only hands it back through the
        /// getter.
        /// </summary>
        private string m_localizationKey;
        private System.Windows.Forms.TextBox m_textBox;
        private PictureBox m_pictureBox;
        /// <summary>
        /// Starts false, which matches the picture box being hidden in the constructor.
        /// </summary>
        private bool m_showNotification;

        public TextBox()
        {
            m_textBox = new System.Windows.Forms.TextBox();
            m_textBox.Parent = this;
            m_textBox.Dock = DockStyle.Fill;

            m_pictureBox = new PictureBox();
            m_pictureBox.Parent = this;
            m_pictureBox.Dock = DockStyle.Right;
            m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox.Image = Properties.Resources.Filter;
            m_pictureBox.Visible = false;

            // Relaying out on every resize keeps the picture square at the panel's current height.
            this.Resize += new EventHandler(TextBox_Resize);
        }

        private void TextBox_Resize(object sender, EventArgs e)
        {
            AdjustLayout();
        }

        private void AdjustLayout()
        {
            // The picture box is always square, with the panel's height as its side; a 200 by 24
            // panel gives a 24 by 24 picture.
            m_pictureBox.Size = new Size(Height, Height);

            if (ShowNotification)
            {
                m_pictureBox.Visible = true;

                // Left docking with an explicit width leaves exactly the picture's width free; in
                // the 200 by 24 example the text box becomes 176 wide.
                m_textBox.Dock = DockStyle.Left;
                m_textBox.Width = this.Width - m_pictureBox.Width;
            }
            else
            {
                m_pictureBox.Visible = false;
                // Fill docking lets the text box take the whole panel again once the picture is
                // hidden.
                m_textBox.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Reading returns the last value set. Setting it reapplies the layout at once.
        /// </summary>
        public bool ShowNotification
        {
            get { return m_showNotification; }
            set
            {
                m_showNotification = value;
                AdjustLayout();
            }
        }

        #region ILocalizable Members

        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return m_localizationKey; }
            set { m_localizationKey = value; }
        }

        #endregion

        #region Events

        public HorizontalAlignment TextAlign { get { return m_textBox.TextAlign; } set { m_textBox.TextAlign = value; } }
        /// <summary>
        /// Text hides the panel's own Text instead of overriding it, so code that holds this
        /// control as a Control reads and writes the panel's text, not the inner box's.
        /// </summary>
        public string Text { get { return m_textBox.Text; } set { m_textBox.Text = value; } }
        public int MaxLength { get { return m_textBox.MaxLength; } set { m_textBox.MaxLength = value; } }
        public bool ReadOnly { get { return m_textBox.ReadOnly; } set { m_textBox.ReadOnly = value; } }
        public bool Multiline { get { return m_textBox.Multiline; } set { m_textBox.Multiline = value; } }

        /// <summary>
        /// Occures when the Text Value has changed .
        /// </summary>
        public event EventHandler TextChanged
        {
            add
            {
                // Handlers are attached to the inner text box, so the sender they receive is the
                // inner control, not this panel.
                m_textBox.TextChanged += value;
            }
            remove
            {
                m_textBox.TextChanged -= value;
            }
        }

        /// <summary>
        /// Occurs after pressing a key while TextBox has focus.
        /// </summary>
        public event KeyEventHandler KeyDown
        {
            add
            {
                m_textBox.KeyDown += value;
            }
            remove
            {
                m_textBox.KeyDown -= value;
            }
        }

        /// <summary>
        /// Occurs after releasing a key when TextBox has focus.
        /// </summary>
        public event KeyPressEventHandler KeyPress
        {
            add
            {
                m_textBox.KeyPress += value;
            }
            remove
            {
                m_textBox.KeyPress -= value;
            }
        }

        /// <summary>
        /// Occurs when TextBox gets focus and isn't ReadOnly.
        /// </summary>
        public new event EventHandler Enter
        {
            add
            {
                m_textBox.Enter += value;
            }
            remove
            {
                m_textBox.Enter -= value;
            }
        }

        /// <summary>
        /// Occurs when a control key is released.
        /// </summary>
        public new event KeyEventHandler KeyUp
        {
            add
            {
                m_textBox.KeyUp += value;
            }
            remove
            {
                m_textBox.KeyUp -= value;
            }
        }

        /// <summary>
        /// Occurs when the component is clicked.
        /// </summary>
        public new event EventHandler Click
        {
            add
            {
                // Only the inner text box's event is subscribed, so clicks on the picture box do
                // not reach these handlers.
                m_textBox.Click += value;
            }
            remove
            {
                m_textBox.Click -= value;
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the component and a mouse button is pressed.
        /// </summary>
        public new event MouseEventHandler MouseDown
        {
            add
            {
                m_textBox.MouseDown += value;
            }
            remove
            {
                m_textBox.MouseDown -= value;
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer is over the component and a mouse button is released.
        /// </summary>
        public new event MouseEventHandler MouseUp
        {
            add
            {
                m_textBox.MouseUp += value;
            }
            remove
            {
                m_textBox.MouseUp -= value;
            }
        }

        /// <summary>
        /// Occurs when the component is clicked by the mouse.
        /// </summary>
        public new event MouseEventHandler MouseClick
        {
            add
            {
                m_textBox.MouseClick += value;
            }
            remove
            {
                m_textBox.MouseClick -= value;
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer enters the component.
        /// </summary>
        public new event EventHandler MouseEnter
        {
            add
            {
                m_textBox.MouseEnter += value;
            }
            remove
            {
                m_textBox.MouseEnter -= value;
            }
        }
        #endregion

        #region Implemented
        public ScrollBars ScrollBars { get { return m_textBox.ScrollBars; } set { m_textBox.ScrollBars = value; } }

        /// <summary>
        /// Font and colors apply only to the inner text box; the panel and the picture box keep
        /// their own values.
        /// </summary>
        public Font Font { get { return m_textBox.Font; } set { m_textBox.Font = value; } }
        public Color ForeColor { get { return m_textBox.ForeColor; } set { m_textBox.ForeColor = value; } }
        public Color BackColor { get { return m_textBox.BackColor; } set { m_textBox.BackColor = value; } }
        public BorderStyle BorderStyle { get { return m_textBox.BorderStyle; } set { m_textBox.BorderStyle = value; } }
        public bool WordWrap { get { return m_textBox.WordWrap; } set { m_textBox.WordWrap = value; } }
        public string SelectedText { get { return m_textBox.SelectedText; } set { m_textBox.SelectedText = value; } }
        public int SelectionStart { get { return m_textBox.SelectionStart; } set { m_textBox.SelectionStart = value; } }
        public int SelectionLength { get { return m_textBox.SelectionLength; } set { m_textBox.SelectionLength = value; } }
        public CharacterCasing CharacterCasing { get { return m_textBox.CharacterCasing; } set { m_textBox.CharacterCasing = value; } }
        public char PasswordChar { get { return m_textBox.PasswordChar; } set { m_textBox.PasswordChar = value; } }
        public string[] Lines { get { return m_textBox.Lines; } set { m_textBox.Lines = value; } }
        public bool Focused { get { return m_textBox.Focused; } }
        /// <summary>
        /// Name keeps two values. The panel gets the value with a uia_ prefix, and the inner text
        /// box gets it as given, which is what the getter returns. Setting "city" names the panel
        /// "uia_city".
        /// </summary>
        public new string Name
        {
            get { return m_textBox.Name; }
            set
            {
                base.Name = "uia_" + value;
                m_textBox.Name = value;
            }
        }

        public bool Focus()
        {
            // The name is recorded before focusing, and it is recorded even when Focus returns
            // false.
            Utilities.ControlToFocus = this.Name;
            return m_textBox.Focus();
        }
        #endregion

        #region Implementation hard to do
        public void AppendText(string text) { m_textBox.AppendText(text); }
        public bool CanUndo { get { return m_textBox.CanUndo; } }
        public void Undo() { m_textBox.Undo(); }
        public void Clear() { m_textBox.Clear(); }
        public void ClearUndo() { m_textBox.ClearUndo(); }
        public void SelectAll() { m_textBox.SelectAll(); }

        /// <summary>
        /// Gives callers the inner text box itself, for any member that is not forwarded here.
        /// </summary>
        public Control EditorControl { get { return m_textBox; } }

        /// <summary>
        /// Tag hides the panel's Tag, so values set through this type live on the inner text box.
        /// </summary>
        public object Tag { get { return m_textBox.Tag; } set { m_textBox.Tag = value; } }

        #endregion
    }
}
