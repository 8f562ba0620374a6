/*
 * Provides a 240 by 59 pixel control for entering a date in three digit-only text boxes, with
 * slash labels between them and a caption under each box. The Date setter stores a value in
 * m_date, and ShowDate writes its year, month and day into the first, second and third boxes; the
 * Date getter reparses the boxes through SetDate. The three boxes share one set of key, enter and
 * text-change handlers, which move focus forward on Enter or when a box fills and commit the typed
 * date into m_date from the last box. When the current UI culture puts the year first, ShowDate
 * switches to a layout with a four-digit first box. The child controls exist only after Init has
 * run InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SlimScreen.Customization;
using Panel = System.Windows.Forms.Panel;
using StyledLabel = Fensanix.Foundation.WinGui.PocketSize.StyledLabel;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize {
    public class DateProvider : VisualizerBase {

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Dattum tarolasara szolgal. Alapertelmezetten a mostani datumot tartalmazza
        /// </summary>
        private DateTime m_date = DateTime.Now;

        /// <summary>
        /// One-pixel-high grey lines at the top and bottom edges, anchored left and right so they
        /// stretch with the control.
        /// </summary>
        private Panel pnlBottom;
        private Panel pnlTop;

        [ControlCustomization("txtFirst", false)]
        private TextBoxWithHint m_txtFirst;
        [ControlCustomization("txtSecond", false)]
        private TextBoxWithHint m_txtSecond;
        [ControlCustomization("txtThird", false)]
        private TextBoxWithHint m_txtThird;

        [ControlCustomization("styledLabel1", false)]
        private TransparentStyledLabel styledLabel1;
        [ControlCustomization("styledLabel2", false)]
        private TransparentStyledLabel styledLabel2;

        [ControlCustomization("lblFirst", false)]
        private StyledLabel m_lblFirst;
        [ControlCustomization("lblSecond", false)]
        private StyledLabel m_lblSecond;
        [ControlCustomization("lblThird", false)]
        private StyledLabel m_lblThird;

        public DateProvider() {
        }

        /// <summary>
        /// The constructor creates no controls, so every control field stays null until this runs.
        /// </summary>
        protected override void Init() {
            InitializeComponent();
        }

        public DateTime? Date {
            get {
                // Reparses the three boxes on every read and returns null only when JoinDateParts
                // throws.
                if (SetDate()) {
                    return m_date;
                }
                return null;
            }
            set {
                // A null value resets the date to the current time, and ShowDate then rewrites all
                // three boxes.
                m_date = (value == null) ? DateTime.Now : (DateTime)value;
                ShowDate();
            }
        }

        /// <summary>
        /// The getter always returns null; the setter only changes a caption.
        /// </summary>
        public string EnterDateInfoDay {
            get { return null; }
            set { this.EnterDateInfo(value, DateTimeHelper.DayPositionInDate); }
        }

        /// <summary>
        /// Like EnterDateInfoDay, but sets the caption under the second box.
        /// </summary>
        public string EnterDateInfoMonth {
            get { return null; }
            set { this.EnterDateInfo(value, DateTimeHelper.MonthPositionInDate); }
        }

        /// <summary>
        /// Like EnterDateInfoDay, but sets the caption under the third box.
        /// </summary>
        public string EnterDateInfoYear {
            get { return null; }
            set { this.EnterDateInfo(value, DateTimeHelper.YearPositionInDate); }
        }

        /// <summary>
        /// Positions other than the three DateTimeHelper constants are ignored.
        /// </summary>
        private void EnterDateInfo(string text, int position) {
            switch (position) {
                case DateTimeHelper.DayPositionInDate:
                    m_lblFirst.Text = text;
                    break;
                case DateTimeHelper.MonthPositionInDate:
                    m_lblSecond.Text = text;
                    break;
                case DateTimeHelper.YearPositionInDate:
                    m_lblThird.Text = text;
                    break;
            }
        }

        private void ShowDate() {
            // The year-first layout is applied only here and is never reverted to the other order.
            if (DateTimeHelper.IsYearFirstInCurrentUICulture) {
                RearrangeControls(true);
            }

            string year, month, day;
            DateTimeHelper.ExplodeDate(m_date, out year, out month, out day);

            // Setting Text raises m_txt_TextChanged, which only acts on the focused box and can
            // move focus once the box holds a full-length value.
            m_txtFirst.Text = year;
            m_txtSecond.Text = month;
            m_txtThird.Text = day;

            // Returns focus to the first box after the writes above, whatever m_txt_TextChanged
            // did with it.
            m_txtFirst.Focus();
        }

        /// <summary>
        /// Widens the first box for a four-digit year and narrows the third box to two digits. The
        /// fixed lefts and widths assume the 240-pixel-wide control.
        /// </summary>
        private void RearrangeControls(bool isYearFirst) {
            // A false argument leaves the designer layout unchanged, because there is no else
            // branch.
            if (isYearFirst) {
                m_txtFirst.Width = 52;
                styledLabel1.Left = 100;
                m_txtSecond.Left = 117;
                styledLabel2.Left = 150;
                m_txtThird.Left = 166;
                m_txtThird.Width = 30;
                m_lblFirst.Width = 89;
                m_lblSecond.Left = 102;
                m_lblThird.Width = 70;
                m_lblThird.Left = 170;

                // The designer sets these limits the other way round, 2 for the first box and 4
                // for the third, to match its month/day/year captions.
                m_txtFirst.MaxLength = 4;
                m_txtThird.MaxLength = 2;
            }
        }

        /// <summary>
        /// On success m_date takes the joined value. When JoinDateParts returns null, m_date keeps
        /// its previous value and true is still returned.
        /// </summary>
        private bool SetDate() {
            try {
                // The boxes are passed in screen order (first, second, third), whatever the
                // layout.
                DateTime? newDateTime = DateTimeHelper.JoinDateParts(m_txtFirst.Text, m_txtSecond.Text, m_txtThird.Text);
                if (newDateTime != null) {
                    m_date = (DateTime)newDateTime;
                }
            }
            catch {
                // Any exception from JoinDateParts ends up here, and m_date keeps its earlier
                // value.
                return false;
            }
            return true;
        }

        private void m_txt_KeyPress(object sender, KeyPressEventArgs e) {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Only digits, Backspace and Enter reach the box; every other key is swallowed.
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Enter) {
            }
            else {
                e.Handled = true;
                return;
            }

            // The handler is shared by all three boxes and ignores sender, so it finds the active
            // box through Focused.
            if (m_txtFirst.Focused) {
                if (e.KeyChar == (char)Keys.Enter) {
                    m_txtSecond.Focus();
                    // Marking the key handled stops the box from also processing Enter.
                    e.Handled = true;
                }
            }
            else if (m_txtSecond.Focused) {
                if (e.KeyChar == (char)Keys.Enter) {
                    m_txtThird.Focus();
                    e.Handled = true;
                }
            }
            else if (m_txtThird.Focused) {
                if (e.KeyChar == (char)Keys.Enter) {
                    // Enter in the last box commits the typed date into m_date.
                    SetDate();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Entry starts in the first box with its text selected.
        /// </summary>
        private void DateProvider_Load(object sender, EventArgs e) {
            m_txtFirst.Focus();
            m_txtFirst.SelectAll();
        }

        /// <summary>
        /// Selecting all makes the next keystroke replace the old value.
        /// </summary>
        private void m_txt_Enter(object sender, EventArgs e) {
            ((System.Windows.Forms.TextBox)sender).Focus();
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Auto-advance fires only for the focused box, once its text reaches full length: four
        /// digits for the year box, two for the others.
        /// </summary>
        private void m_txt_TextChanged(object sender, EventArgs e) {
            // The full length for the first box depends on the culture. With month first, typing
            // "1" does nothing and "12" moves focus to the second box; with year first, four
            // digits are needed.
            if (m_txtFirst.Focused) {
                if (DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtFirst.Text.Length == 4 ||
                    !DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtFirst.Text.Length == 2) {
                    m_txtSecond.Focus();
                }
            }
            else if (m_txtSecond.Focused) {
                // The middle box always advances at two digits in both layouts.
                if (m_txtSecond.Text.Length == 2) {
                    m_txtThird.Focus();
                }
            }
            else if (m_txtThird.Focused) {
                // When the last box is full, the date is committed instead of moving focus.
                if (DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtThird.Text.Length == 2 ||
                    !DateTimeHelper.IsYearFirstInCurrentUICulture && m_txtThird.Text.Length == 4) {
                    // The third box holds four digits unless the layout is year-first, when it
                    // holds two. The return value is ignored, as on Enter.
                    SetDate();
                }
            }
        }

        /// <summary>
        /// Left empty, so captions come only from the designer text or from the EnterDateInfo
        /// setters.
        /// </summary>
        protected override void LoadLabelText() {
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The base Dispose still runs when disposing is false or components is null.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each text box subscribes the same three handlers, so the focus-based checks in those
        /// handlers are what tell the boxes apart. SuspendLayout and ResumeLayout group the control
        /// setup into a single layout pass.
        /// </summary>
        private void InitializeComponent() {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_txtFirst = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_txtSecond = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_txtThird = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.styledLabel1 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.styledLabel2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblFirst = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_lblSecond = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_lblThird = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlBottom.Location = new System.Drawing.Point(0, 56);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(240, 1);
            this.pnlBottom.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(240, 1);
            this.pnlTop.TabIndex = 2;
            // 
            // m_txtFirst
            // 
            this.m_txtFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtFirst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFirst.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtFirst.ForeColor = System.Drawing.Color.Black;
            this.m_txtFirst.LocalizationKey = null;
            this.m_txtFirst.Location = new System.Drawing.Point(44, 8);
            this.m_txtFirst.MaxLength = 2;
            this.m_txtFirst.Name = "m_txtFirst";
            this.m_txtFirst.Size = new System.Drawing.Size(30, 26);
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
            this.m_txtSecond.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtSecond.ForeColor = System.Drawing.Color.Black;
            this.m_txtSecond.LocalizationKey = null;
            this.m_txtSecond.Location = new System.Drawing.Point(95, 8);
            this.m_txtSecond.MaxLength = 2;
            this.m_txtSecond.Name = "m_txtSecond";
            this.m_txtSecond.Size = new System.Drawing.Size(30, 26);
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
            this.m_txtThird.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtThird.ForeColor = System.Drawing.Color.Black;
            this.m_txtThird.LocalizationKey = null;
            this.m_txtThird.Location = new System.Drawing.Point(144, 8);
            this.m_txtThird.MaxLength = 4;
            this.m_txtThird.Name = "m_txtThird";
            this.m_txtThird.Size = new System.Drawing.Size(52, 26);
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
            this.styledLabel1.Location = new System.Drawing.Point(78, 10);
            this.styledLabel1.Name = "styledLabel1";
            this.styledLabel1.Size = new System.Drawing.Size(15, 18);
            this.styledLabel1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.None;
            this.styledLabel1.TabIndex = 6;
            this.styledLabel1.Text = "/";
            this.styledLabel1.UseMnemonic = false;
            // 
            // styledLabel2
            // 
            this.styledLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel2.AutoSize = true;
            this.styledLabel2.LocalizationKey = null;
            this.styledLabel2.Location = new System.Drawing.Point(128, 11);
            this.styledLabel2.Name = "styledLabel2";
            this.styledLabel2.Size = new System.Drawing.Size(15, 18);
            this.styledLabel2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.None;
            this.styledLabel2.TabIndex = 7;
            this.styledLabel2.Text = "/";
            this.styledLabel2.UseMnemonic = false;
            // 
            // m_lblFirst
            // 
            this.m_lblFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblFirst.LocalizationKey = null;
            this.m_lblFirst.Location = new System.Drawing.Point(10, 37);
            this.m_lblFirst.Name = "m_lblFirst";
            this.m_lblFirst.Size = new System.Drawing.Size(67, 16);
            this.m_lblFirst.Style = Fensanix.Foundation.WinGui.LabelStyle.DefaultBold9;
            this.m_lblFirst.TabIndex = 8;
            this.m_lblFirst.Text = "month";
            this.m_lblFirst.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblFirst.UseMnemonic = false;
            // 
            // m_lblSecond
            // 
            this.m_lblSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblSecond.LocalizationKey = null;
            this.m_lblSecond.Location = new System.Drawing.Point(80, 37);
            this.m_lblSecond.Name = "m_lblSecond";
            this.m_lblSecond.Size = new System.Drawing.Size(59, 16);
            this.m_lblSecond.Style = Fensanix.Foundation.WinGui.LabelStyle.DefaultBold9;
            this.m_lblSecond.TabIndex = 9;
            this.m_lblSecond.Text = "day";
            this.m_lblSecond.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblSecond.UseMnemonic = false;
            // 
            // m_lblThird
            // 
            this.m_lblThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblThird.LocalizationKey = null;
            this.m_lblThird.Location = new System.Drawing.Point(148, 37);
            this.m_lblThird.Name = "m_lblThird";
            this.m_lblThird.Size = new System.Drawing.Size(92, 16);
            this.m_lblThird.Style = Fensanix.Foundation.WinGui.LabelStyle.DefaultBold9;
            this.m_lblThird.TabIndex = 10;
            this.m_lblThird.Text = "year";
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
            this.Size = new System.Drawing.Size(240, 59);
            this.Load += new System.EventHandler(this.DateProvider_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
