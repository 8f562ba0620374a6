/*
 * A touch-screen date entry control that shows a date as three separate numeric boxes, with their
 * order and captions taken from the current UI culture through DateTimeHelper. Assigning Date
 * stores the value and ShowDate splits it into the boxes. Reading Date joins the boxes back
 * together through SetDate. Key and text-change handlers allow only digits and move focus from box
 * to box as each part fills, and they commit the date once the last box is full. The child
 * controls exist only after Init has run InitializeComponent, so Date and the caption setters
 * depend on that call having happened.
 */
namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    using Fensanix.Foundation.Resources;
    using Fensanix.Foundation.SlimScreen.Customization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This is a custom provider that allows the user to enter the day, month and year separately. 
    /// </summary>
    public class DateProvider : VisualizerBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlTop;
        [ControlCustomization("txtFirst", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtFirst;
        [ControlCustomization("txtSecond", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtSecond;
        [ControlCustomization("txtThird", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtThird;
        [ControlCustomization("styledLabel1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel styledLabel1;
        [ControlCustomization("styledLabel2", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel styledLabel2;
        [ControlCustomization("lblFirst", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblFirst;
        [ControlCustomization("lblSecond", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblSecond;
        [ControlCustomization("lblThird", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblThird;

        /// <summary>
        /// Holds the last date that was assigned or parsed successfully. It starts at the current
        /// time, so a getter call can return this value even if the boxes never produced a date.
        /// </summary>
        private DateTime m_date = DateTime.Now;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateProvider"/> class.
        /// </summary>
        public DateProvider()
        {
        }

        /// <summary>
        /// Initialize the visualizer.
        /// </summary>
        protected override void Init()
        {
            // Creates every child control and wires their handlers. Until this runs, the text box
            // and label fields are null.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime? Date
        {
            get
            {
                // Each read parses the box contents again. Null is returned only when parsing
                // throws. If JoinDateParts returns no value without throwing, the previous m_date
                // is returned unchanged.
                if (SetDate())
                    return m_date;

                return null;
            }
            set
            {
                // Assigning null does not clear the control; it resets the shown date to the
                // current time.
                if (value.HasValue)
                    m_date = value.Value;
                else
                    m_date = DateTime.Now;

                ShowDate();
            }
        }

        /// <summary>
        /// The enter date info day of the date field.
        /// </summary>
        public string EnterDateInfoDay
        {
            // The getter always returns null, so in practice this property is only written. The
            // setter puts the caption text over whichever box DateTimeHelper reports as the day
            // position.
            get { return null; }
            set { EnterDateInfo(value, Utilities.DateTimeHelper.DayPositionInDate); }
        }

        /// <summary>
        /// The enter date info month of the date field.
        /// </summary>
        public string EnterDateInfoMonth
        {
            get { return null; }
            set { EnterDateInfo(value, Utilities.DateTimeHelper.MonthPositionInDate); }
        }

        /// <summary>
        /// The enter date info year of the date field.
        /// </summary>
        public string EnterDateInfoYear
        {
            get { return null; }
            set { EnterDateInfo(value, Utilities.DateTimeHelper.YearPositionInDate); }
        }

        /// <summary>
        /// Enter the text according to the date format position in date field.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="position">The position.</param>
        private void EnterDateInfo(string text, int position)
        {
            // Positions 1 to 3 map to the first, second and third caption labels from left to
            // right. Any other position is ignored and changes no label.
            switch (position)
            {
                case 1:
                    m_lblFirst.Text = text;
                    break;
                case 2:
                    m_lblSecond.Text = text;
                    break;
                case 3:
                    m_lblThird.Text = text;
                    break;
            }
        }

        /// <summary>
        /// Shows the date value.
        /// </summary>
        private void ShowDate()
        {
            // only if year is first
            if (Utilities.DateTimeHelper.IsYearFirstInCurrentUICulture)
                RearrangeControls(true);

            string first;
            string second;
            string third;
            // ExplodeDate fills the three strings in the same culture-dependent order that the
            // boxes and captions use.
            Utilities.DateTimeHelper.ExplodeDate(m_date, out first, out second, out third); 
            m_txtFirst.Text = first;
            m_txtSecond.Text = second;
            m_txtThird.Text = third;

            // Setting the box texts can fire m_txt_TextChanged. That handler can move focus
            // forward when a focused box reaches full length, and can even call SetDate. Focusing
            // the first box afterwards returns the user to the start, and its Enter handler
            // selects the contents.
            m_txtFirst.Focus();
        }

        /// <summary>
        /// Rearranges the controls.
        /// </summary>
        /// <param name="isYearFirst">if set to <c>true</c> [is year first].</param>
        private void RearrangeControls(bool isYearFirst)
        {
            // The designer layout already fits a two-digit first box and a four-digit third box.
            // Only the year-first case needs changes, and passing false leaves the layout as it
            // is.
            if (isYearFirst)
            {
                // For year-first order the first box is widened to 107 to hold four digits and the
                // third is narrowed to 54. The separators and captions are shifted to line up with
                // the new widths.
                m_txtFirst.Width = 107;
                styledLabel1.Left = 473;
                m_txtSecond.Left = 512;
                styledLabel2.Left = 569;
                m_txtThird.Left = 608;
                m_txtThird.Width = 54;

                m_lblFirst.Width = 153;
                m_lblSecond.Left = 495;
                m_lblThird.Left = 605;

                // These limits swap the designer values of 2 and 4. They must stay in step with
                // the lengths that m_txt_TextChanged checks before it moves focus or commits.
                m_txtFirst.MaxLength = 4;
                m_txtThird.MaxLength = 2;
            }
        }

        /// <summary>
        /// Sets the date.
        /// </summary>
        private bool SetDate()
        {
            // Any exception from JoinDateParts, for example from empty or out-of-range parts,
            // counts as failure and leaves m_date untouched.
            try
            {
                var date=Utilities.DateTimeHelper.JoinDateParts(m_txtFirst.Text, m_txtSecond.Text, m_txtThird.Text);
                if (date.HasValue)
                    m_date = date.Value;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the KeyPress event of the m_txt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void m_txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // only enter numbers
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)Keys.Back)
            {
                // Marking the key handled stops the text box from inserting the character. Only
                // the digits 0 to 9 and Backspace get past this check.
                e.Handled = true;
                return;
            }

            // on enter got to the next box
            if (m_txtFirst.Focused)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    m_txtSecond.Focus();
                    e.Handled = true;
                }
            }
            else if (m_txtSecond.Focused)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    m_txtThird.Focus();
                    e.Handled = true;
                }
            }
            else if (m_txtThird.Focused)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    SetDate();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles the Load event of the DateProvider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DateProvider_Load(object sender, EventArgs e)
        {
            // Selecting all the text in the first box lets the first digit typed replace the
            // preset value instead of being appended to it.
            m_txtFirst.Focus();
            m_txtFirst.SelectAll();
        }

        /// <summary>
        /// Handles the Enter event of the m_txt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_txt_Enter(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only to the three date boxes in
            // InitializeComponent.
            var tmp = (TextBox) sender;
            tmp.Focus();
            // Selecting the whole contents on entry means typing overwrites the part, so the
            // length checks in m_txt_TextChanged count only the new digits.
            tmp.SelectAll();
        }

        /// <summary>
        /// Handles the TextChanged event of the m_txt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_txt_TextChanged(object sender, EventArgs e)
        {
            // Only the focused box is checked, and each box advances once its text reaches full
            // part length. For example, in a day-first culture, typing 1 then 7 into the first box
            // gives a length of 2 and focus moves to the second box. In a year-first culture the
            // first box waits for four digits.
            if (m_txtFirst.Focused)
            {
                if ((Utilities.DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtFirst.Text.Length == 4) || (!Utilities.DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtFirst.Text.Length == 2))
                {
                    m_txtSecond.Focus();
                }
            }
            else if (m_txtSecond.Focused)
            {
                // The middle box holds the two-digit part in both orders, so its threshold does
                // not depend on the culture.
                if (m_txtSecond.Text.Length == 2)
                {
                    m_txtThird.Focus();
                }
            }
            else if (m_txtThird.Focused)
            {
                // When the last box is full, SetDate parses all three boxes and updates m_date.
                // Its success flag is discarded here, so a failed parse only keeps the old date.
                if ((Utilities.DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtThird.Text.Length == 2) 
                    || (!Utilities.DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtThird.Text.Length == 4))
                {
                    SetDate();
                }
            }
        }

        /// <summary>
        /// No caption text is loaded here. The labels show the designer defaults until the
        /// EnterDateInfo properties are set.
        /// </summary>
        protected override void LoadLabelText()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Base disposal runs on every call, including when disposing is false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_txtFirst = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_txtSecond = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_txtThird = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.styledLabel1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.styledLabel2 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblFirst = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblSecond = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblThird = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlBottom.Location = new System.Drawing.Point(0, 85);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1024, 1);
            this.pnlBottom.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1024, 1);
            this.pnlTop.TabIndex = 2;
            // 
            // m_txtFirst
            // 
            this.m_txtFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtFirst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFirst.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtFirst.ForeColor = System.Drawing.Color.Black;
            this.m_txtFirst.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtFirst";
            this.m_txtFirst.Location = new System.Drawing.Point(348, 7);
            this.m_txtFirst.MaxLength = 2;
            this.m_txtFirst.Name = "m_txtFirst";
            this.m_txtFirst.Size = new System.Drawing.Size(64, 48);
            this.m_txtFirst.TabIndex = 3;
            this.m_txtFirst.Text = "01";
            this.m_txtFirst.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtFirst.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtFirst.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            this.m_txtFirst.Enter += new System.EventHandler(this.m_txt_Enter);
            // 
            // m_txtSecond
            // 
            this.m_txtSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtSecond.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSecond.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtSecond.ForeColor = System.Drawing.Color.Black;
            this.m_txtSecond.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtSecond";
            this.m_txtSecond.Location = new System.Drawing.Point(449, 7);
            this.m_txtSecond.MaxLength = 2;
            this.m_txtSecond.Name = "m_txtSecond";
            this.m_txtSecond.Size = new System.Drawing.Size(64, 48);
            this.m_txtSecond.TabIndex = 4;
            this.m_txtSecond.Text = "01";
            this.m_txtSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtSecond.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtSecond.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            this.m_txtSecond.Enter += new System.EventHandler(this.m_txt_Enter);
            // 
            // m_txtThird
            // 
            this.m_txtThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtThird.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtThird.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtThird.ForeColor = System.Drawing.Color.Black;
            this.m_txtThird.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtThird";
            this.m_txtThird.Location = new System.Drawing.Point(545, 7);
            this.m_txtThird.MaxLength = 4;
            this.m_txtThird.Name = "m_txtThird";
            this.m_txtThird.Size = new System.Drawing.Size(117, 48);
            this.m_txtThird.TabIndex = 5;
            this.m_txtThird.Text = "2007";
            this.m_txtThird.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtThird.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtThird.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            this.m_txtThird.Enter += new System.EventHandler(this.m_txt_Enter);
            // 
            // styledLabel1
            // 
            this.styledLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel1.AutoSize = true;
            this.styledLabel1.LocalizationKey = null;
            this.styledLabel1.Location = new System.Drawing.Point(420, 14);
            this.styledLabel1.Name = "styledLabel1";
            this.styledLabel1.Size = new System.Drawing.Size(32, 38);
            this.styledLabel1.Style = global::Fensanix.Foundation.WinGui.TransparentLabelStyle.Display;
            this.styledLabel1.TabIndex = 6;
            this.styledLabel1.Text = "/";
            this.styledLabel1.UseMnemonic = false;
            // 
            // styledLabel2
            // 
            this.styledLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel2.AutoSize = true;
            this.styledLabel2.LocalizationKey = null;
            this.styledLabel2.Location = new System.Drawing.Point(516, 14);
            this.styledLabel2.Name = "styledLabel2";
            this.styledLabel2.Size = new System.Drawing.Size(32, 38);
            this.styledLabel2.Style = global::Fensanix.Foundation.WinGui.TransparentLabelStyle.Display;
            this.styledLabel2.TabIndex = 7;
            this.styledLabel2.Text = "/";
            this.styledLabel2.UseMnemonic = false;
            // 
            // m_lblFirst
            // 
            this.m_lblFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblFirst.LocalizationKey = null;
            this.m_lblFirst.Location = new System.Drawing.Point(335, 58);
            this.m_lblFirst.Name = "m_lblFirst";
            this.m_lblFirst.Size = new System.Drawing.Size(100, 23);
            this.m_lblFirst.Style = global::Fensanix.Foundation.WinGui.LabelStyle.MediumTextBlack;
            this.m_lblFirst.TabIndex = 8;
            this.m_lblFirst.Text = "month";
            this.m_lblFirst.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblFirst.UseMnemonic = false;
            // 
            // m_lblSecond
            // 
            this.m_lblSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblSecond.LocalizationKey = null;
            this.m_lblSecond.Location = new System.Drawing.Point(442, 58);
            this.m_lblSecond.Name = "m_lblSecond";
            this.m_lblSecond.Size = new System.Drawing.Size(88, 25);
            this.m_lblSecond.Style = global::Fensanix.Foundation.WinGui.LabelStyle.LargeTextDefault;
            this.m_lblSecond.TabIndex = 9;
            this.m_lblSecond.Text = "day";
            this.m_lblSecond.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblSecond.UseMnemonic = false;
            // 
            // m_lblThird
            // 
            this.m_lblThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblThird.LocalizationKey = null;
            this.m_lblThird.Location = new System.Drawing.Point(578, 58);
            this.m_lblThird.Name = "m_lblThird";
            this.m_lblThird.Size = new System.Drawing.Size(59, 25);
            this.m_lblThird.Style = global::Fensanix.Foundation.WinGui.LabelStyle.LargeTextDefault;
            this.m_lblThird.TabIndex = 10;
            this.m_lblThird.Text = "year";
            this.m_lblThird.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblThird.UseMnemonic = false;
            // 
            // DateProvider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblThird);
            this.Controls.Add(this.m_lblSecond);
            this.Controls.Add(this.m_lblFirst);
            this.Controls.Add(this.styledLabel2);
            this.Controls.Add(this.styledLabel1);
            this.Controls.Add(this.m_txtThird);
            this.Controls.Add(this.m_txtSecond);
            this.Controls.Add(this.m_txtFirst);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Name = "DateProvider";
            this.Size = new System.Drawing.Size(1024, 88);
            this.Load += new System.EventHandler(this.DateProvider_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
