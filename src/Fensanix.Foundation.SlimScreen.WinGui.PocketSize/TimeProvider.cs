#region Using Directives

using System;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation;
using Fensanix.Foundation.HWInterfacing;
using StyledLabel = Fensanix.Foundation.WinGui.PocketSize.StyledLabel;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize {
    /// <summary>
    /// Class displaying time and accepting
    /// user input for the hours, minutes and seconds.
    /// </summary>
    public partial class TimeProvider : VisualizerBase {

        #region Declaration

        [ControlCustomizationAttribute( "txtFirst" )]
        private TextBoxWithHint m_txtFirst;
        [ControlCustomizationAttribute( "txtSecond" )]
        private TextBoxWithHint m_txtSecond;
        [ControlCustomizationAttribute( "txtThird" )]
        private TextBoxWithHint m_txtThird;

        [ControlCustomizationAttribute("styledLabel1")]
        private TransparentStyledLabel styledLabel1;
        [ControlCustomizationAttribute("styledLabel2")]
        private TransparentStyledLabel styledLabel2;

        [ControlCustomizationAttribute("lblFirst")]
        private StyledLabel m_lblFirst;
        [ControlCustomizationAttribute("lblSecond")]
        private StyledLabel m_lblSecond;
        [ControlCustomizationAttribute("lblThird")]
        private StyledLabel m_lblThird;

        /// <summary>
        /// Captured once, when the control is constructed.
        /// </summary>
        private TimeSpan? m_time = DateTime.Now.TimeOfDay;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Creates and initiates <see cref="TimeProvider" /> object.
        /// </summary>
        public TimeProvider() {
        }

        #endregion Constructors

        #region Initialization

        /// <include file='FoundationLibraryDoc.xml' path='SlimWinGui/PocketSize/Class[@name="IDateProvider"]/Members/Member[@name="Init"]/*' />
        override protected void Init() {
            InitializeComponent();
        }

        #endregion Initialization

        /// <summary>
        /// Gets or sets time.
        /// Returns null if the entered time is invalid.
        /// </summary>
        public TimeSpan? Time {
            get {
                // Reading the value parses the three boxes again and stores the result in m_time,
                // so a getter call changes state. Null means a box did not parse.
                return SetTime() ? m_time : null;
            }
            set {
                // A null value shows the current time of day rather than empty boxes.
                m_time = value.HasValue ? value.Value : DateTime.Now.TimeOfDay;
                this.ShowTime();
            }
        }

        public string EnterHours
        {
            get { return null; }
            set { m_lblFirst.Text = value; }
        }

        public string EnterMinutes
        {
            get { return null; }
            set { m_lblSecond.Text = value; }
        }

        public string EnterSeconds
        {
            get { return null; }
            set { m_lblThird.Text = value; }
        }

        #region Data Operations

        /// <summary>
        /// Shows time to the user.
        /// </summary>
        private void ShowTime() {
            // Parts are shown without a leading zero, so 7 shows as "7". Whole days in m_time are
            // not shown.
            m_txtFirst.Text = m_time.HasValue ? m_time.Value.Hours.ToString() : null;
            m_txtSecond.Text = m_time.HasValue ? m_time.Value.Minutes.ToString() : null;
            m_txtThird.Text = m_time.HasValue ? m_time.Value.Seconds.ToString() : null;
            // Focus is set after the texts because TextChanged moves focus on from a focused box
            // once it holds two digits.
            m_txtFirst.Focus();
        }

        /// <summary>
        /// Assembles new time from time components.
        /// </summary>
        private bool SetTime() {
            try {
                // An empty box makes Convert.ToInt32 throw. Out-of-range parts roll over instead
                // of failing: 10, 75, 00 gives 11:15:00.
                TimeSpan? time = new TimeSpan(Convert.ToInt32(m_txtFirst.Text), Convert.ToInt32(m_txtSecond.Text), Convert.ToInt32(m_txtThird.Text));
                if (time.HasValue) {
                    m_time = time.Value;
                }
            } catch {
                // On any failure m_time keeps its previous value.
                return false;
            }
            return true;
        }

        #endregion Data Operations

        #region UI Event Handler Methods

        /// <summary>
        /// This event handler method is conforming to 
        /// <see cref="System.Windows.Forms.TextBox.KeyPress" /> event.
        /// It handles numeric input allowing only numbers and backspace 
        /// to be entered.
        /// It also provides for enter key to move from one textbox
        /// to the next.
        /// Enter key on the third textbox sets the new time.
        /// </summary>
        private void m_txt_KeyPress( object sender, KeyPressEventArgs e ) {
            Fensanix.Foundation.Validate.IsNotNull( e, "e" );
            // Only digits, backspace (8) and Enter pass. Every other key is swallowed.
            if ( ( e.KeyChar < '0' || e.KeyChar > '9' ) && e.KeyChar != (char)Keys.Back && e.KeyChar != '\r' ) {
                e.Handled = true;
                return;
            }
            if ( m_txtFirst.Focused ) {
                // Enter is marked handled so the box does not process it itself.
                if ( e.KeyChar == '\r' ) {
                    m_txtSecond.Focus();
                    e.Handled = true;
                    return;
                }
            } else if ( m_txtSecond.Focused ) {
                if ( e.KeyChar == '\r' ) {
                    m_txtThird.Focus();
                    e.Handled = true;
                    return;
                }
            } else if ( m_txtThird.Focused ) {
                if ( e.KeyChar == '\r' ) {
                    // The result is ignored, so an entry that does not parse leaves m_time as it
                    // was.
                    this.SetTime();
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// This event handler method is conforming to 
        /// <see cref="EventHandler" /> event.
        /// It handles form load event.
        /// </summary>
        private void DateProvider_Load(object sender,EventArgs e) {
            // Selecting the text lets the first digit typed replace the shown hours.
            m_txtFirst.Focus();
            m_txtFirst.SelectAll();
        }

        /// <summary>
        /// This event handler method is conforming to 
        /// <see cref="System.Windows.Forms.TextBox.Enter" /> event.
        /// It handles focus change to textbox.
        /// </summary>
        private void m_txt_Enter( object sender, EventArgs e ) {
            ((System.Windows.Forms.TextBox)sender).Focus();
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }

        /// <summary>
        /// This event handler method is conforming to 
        /// <see cref="System.Windows.Forms.TextBox.TextChanged" /> event.
        /// It handles text changed.
        /// </summary>
        private void m_txt_TextChanged( object sender, EventArgs e ) {
            if ( m_txtFirst.Focused ) {
                // MaxLength is 2, so the second digit moves focus to the next box. In the third
                // box it applies the time instead.
                if ( m_txtFirst.Text.Length == 2 ) {
                    m_txtSecond.Focus();
                }
            } else if ( m_txtSecond.Focused ) {
                if ( m_txtSecond.Text.Length == 2 ) {
                    m_txtThird.Focus();
                }
            } else if ( m_txtThird.Focused ) {
                if ( m_txtThird.Text.Length == 2 ) {
                    this.SetTime();
                }
            }
        }

        #endregion UI Event Handler Methods

        #region Cleaning Up

        protected override void LoadLabelText() {
        }

        #endregion Cleaning Up
    }
}
