/*
 * Lets the user enter a time of day as hours, minutes and seconds in three text boxes. The Time
 * setter splits a TimeSpan into the boxes. The Time getter parses the boxes back into one. Key
 * presses are limited to digits, Backspace and Enter. Enter or a second typed character moves
 * focus from one box to the next, and the last box reparses the time. m_time is the shared state:
 * ShowTime reads it, and SetTime overwrites it only when all three boxes parse.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class TimeProvider : VisualizerBase
    {
        [ControlCustomization("txtFirst")]
        private TextBoxWithHint m_txtFirst;
        [ControlCustomization("txtSecond")]
        private TextBoxWithHint m_txtSecond;
        [ControlCustomization("txtThird")]
        private TextBoxWithHint m_txtThird;

        [ControlCustomization("styledLabel1")]
        private TransparentStyledLabel styledLabel1;
        [ControlCustomization("styledLabel2")]
        private TransparentStyledLabel styledLabel2;

        [ControlCustomization("lblFirst")]
        private StyledLabel m_lblFirst;
        [ControlCustomization("lblSecond")]
        private StyledLabel m_lblSecond;
        [ControlCustomization("lblThird")]
        private StyledLabel m_lblThird;

        /// <summary>
        /// Starts as the time of day at construction, so the boxes have a value before Time is ever
        /// set.
        /// </summary>
        private TimeSpan? m_time = DateTime.Now.TimeOfDay;

        public TimeProvider()
        {
        }

        #region overridden methods

        protected override void Init()
        {
            InitializeComponent();
        }

        #endregion overridden methods

        #region public methods

        public TimeSpan? Time
        {
            get
            {
                // Reads the boxes on each call rather than returning the stored value, so typed
                // edits are included. If any box fails to parse, the result is null and m_time
                // keeps its last good value.
                if(SetTime())
                {
                    return m_time;
                }

                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    m_time = value.Value;
                }
                else
                {
                    // Passing null resets the control to the current time of day; the boxes are
                    // never cleared.
                    m_time = DateTime.Now.TimeOfDay;
                }
                
                ShowTime();
            }
        }

        /// <summary>
        /// Only the setter has an effect: it relabels the seconds caption. The getter always yields
        /// null. EnterMinutes and EnterHours follow the same pattern.
        /// </summary>
        public string EnterSeconds
        {
            get
            {
                return null;
            }
            set { m_lblThird.Text = value; }
        }

        public string EnterMinutes
        {
            get
            {
                return null;
            }
            set { m_lblSecond.Text = value; }
        }

        public string EnterHours
        {
            get
            {
                return null;
            }
            set { m_lblFirst.Text = value; }
        }

        #endregion public methods

        #region private methods

        private void ShowTime()
        {
            // Numbers are written without zero padding, so 07:05:30 shows as "7", "5" and "30".
            // Only the Hours component is used, so any whole days are dropped. Each assignment
            // raises TextChanged, which may move focus if a box is already focused.
            m_txtFirst.Text = m_time.HasValue ? m_time.Value.Hours.ToString() : null;
            m_txtSecond.Text = m_time.HasValue ? m_time.Value.Minutes.ToString() : null;
            m_txtThird.Text = m_time.HasValue ? m_time.Value.Seconds.ToString() : null;

            m_txtFirst.Focus();
        }

        private bool SetTime()
        {
            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text, and the catch turns that
                // into false. Values are not limited to clock ranges: hours 25, minutes 70 and
                // seconds 0 give 1 day, 02:10:00.
                TimeSpan? timeSpan = new TimeSpan(Convert.ToInt32(m_txtFirst.Text), Convert.ToInt32(m_txtSecond.Text), Convert.ToInt32(m_txtThird.Text));

                if (timeSpan.HasValue)
                {
                    m_time = timeSpan.Value;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion private methods

        #region events handlers

        private void m_txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            Foundation.Validate.IsNotNull(e, "e");

            // Any other character is swallowed here, so pasted text is the only way non-digits can
            // reach the boxes.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)Keys.Back && e.KeyChar != '\r')
            {
                e.Handled = true;
                return;
            }

            // Enter walks focus from the first box to the second to the third. Handled stops the
            // default beep or newline handling.
            if (m_txtFirst.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    m_txtSecond.Focus();
                    e.Handled = true;
                }
            }
            else if (m_txtSecond.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    m_txtThird.Focus();
                    e.Handled = true;
                }
            }
            else if (m_txtThird.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    // The bool result is ignored, so invalid input leaves m_time unchanged without
                    // any feedback.
                    SetTime();
                    e.Handled = true;
                }
            }
        }

        private void DateProvider_Load(object sender, EventArgs e)
        {
            m_txtFirst.Focus();
            m_txtFirst.SelectAll();
        }

        /// <summary>
        /// Selecting everything on entry means the first typed digit replaces the old value, and
        /// the length check in TextChanged then counts fresh input.
        /// </summary>
        private void m_txt_Enter(object sender, EventArgs e)
        {
            ((System.Windows.Forms.TextBox)sender).Focus();
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Moves focus on once a box holds two characters. Because Enter selects all text on entry,
        /// the two typed digits count toward this check.
        /// </summary>
        private void m_txt_TextChanged(object sender, EventArgs e)
        {
            if(m_txtFirst.Focused)
            {
                if (m_txtFirst.Text.Length == 2)
                {
                    m_txtSecond.Focus();
                    return;
                }
            }
            else if (m_txtSecond.Focused)
            {
                if (m_txtSecond.Text.Length == 2)
                {
                    m_txtThird.Focus();
                    return;
                }
            }
            else if (m_txtThird.Focused)
            {
                // The third box advances at two characters even though its MaxLength allows four.
                if (m_txtThird.Text.Length == 2)
                {
                    SetTime();
                    return;
                }
            }
        }

        #endregion events handlers
        /// <summary>
        /// Has nothing to do: the caption labels are set directly by the Enter* setters.
        /// </summary>
        protected override void LoadLabelText()
        {
        }
    }
}
