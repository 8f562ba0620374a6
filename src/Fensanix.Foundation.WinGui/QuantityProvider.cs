using System;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// This control is used for showing quantity. Depending on what connection is chosen it also shows
    /// the pieces and packages icon for selecting the quantity type. The control also contains buttons
    /// for decrementing and incrementing current value for showed quantity.
    /// </summary>
    public partial class QuantityProvider : System.Windows.Forms.UserControl
    {        
        /// <summary>
        /// Logger for this type; nothing in this class writes to it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
 
        /// <summary>
        /// Default shown on Load unless SetCurrentQuantity replaced it first.
        /// </summary>
        protected double m_currentQuantity = 1;
        /// <summary>
        /// Double.MaxValue stands for "no limit".
        /// </summary>
        protected double m_maxQuantity = Double.MaxValue;
        /// <summary>
        /// Smallest accepted value when neither zero nor negatives are allowed. SetMinimumQuantity
        /// restores this same number.
        /// </summary>
        public double m_minimumQuantity = 0.000001;
        protected string m_uom;
        protected double m_innerQuantity;
        protected string m_innerUom;
        
        /// <summary>
        /// Control which has focus and is part of quantity provider control.
        /// </summary>
        protected TextBox m_focusControl;

        /// <summary>
        /// Shows if Back key is pressed.
        /// </summary>
        protected bool m_backKeyPressed;

        /// <summary>
        /// Shows if Delete key is pressed.
        /// </summary>
        protected bool m_delKeyPressed;

        /// <summary>
        /// Shows how many digits after decimal point is displayed.
        /// </summary>
        protected int m_numbersOfDigitsAfterDecimal;

        /// <summary>
        /// Creates new instance of quantity provider.
        /// </summary>
        public QuantityProvider()
        {
            InitializeComponent();
            // The buttons and OnGotFocus always send focus here.
            m_focusControl = m_txtQuantity;
        }

        /// <summary>
        /// Indicates that the quantity can be zero.
        /// This setter shall be called before the current quantity is set.
        /// </summary>
        private bool m_allowZero;
        /// <summary>
        /// Write-only. Setting it after a SetCurrentQuantity call with an explicit minimum replaces
        /// that minimum. The current value is not re-checked.
        /// </summary>
        public bool AllowZero
        {
            set
            {
                m_allowZero = value;
                SetMinimumQuantity();
            }
        }

        /// <summary>
        /// Indicates that the quantity can be negative.
        /// This setter shall be called before the current quantity is set.
        /// </summary>
        private bool m_allowNegative;
        public bool AllowNegative
        {
            set
            {
                // AllowNegative takes precedence. If both flags are set, the minimum becomes
                // Double.MinValue.
                m_allowNegative = value;
                SetMinimumQuantity();
            }
        }

        /// <summary>
        /// Event handler triggered after form loading.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected void QuantityProvider_Load(object sender, EventArgs e)
        {
            // Replaces the designer's "0" with m_currentQuantity.
            DisplayCurrentQuantity();
        }

        /// <summary>
        /// Event handler triggered when quantity value textbox gets focus.
        /// </summary>
        /// <param name="sender">Sender of Enter event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_txtQuantity_Enter(object sender, EventArgs e)
        {
            // Selecting all lets the first typed digit replace the whole value.
            m_txtQuantity.SelectAll();
        }

        /// <summary>
        /// Event handler triggered when quantity value textbox is clicked by mouse.
        /// </summary>
        /// <param name="sender">Sender of Click event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_txtQuantity_Click(object sender, EventArgs e)
        {
            m_txtQuantity.SelectAll();
        }
        
        /// <summary>
        /// Event handler called when Minus button is clicked.
        /// </summary>
        /// <param name="sender">Sender of Minus button click event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_btnMinus_Click(object sender, EventArgs e)
        {
            DecrementCurrentQuantity();
            // Clicking a button moves focus to it, so focus is sent back so that typing continues
            // in the textbox.
            m_focusControl.Focus();
        }

        /// <summary>
        /// Event handler called when Plus button is clicked.
        /// </summary>
        /// <param name="sender">Sender of Plus button click event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_btnPlus_Click(object sender, EventArgs e)
        {
            IncrementCurrentQuantity();
            m_focusControl.Focus();
        }

        /// <summary>
        /// Checks entered quantity if it's valid or not.
        /// </summary>
        /// <param name="checkMinQty">Set if minimum quantity should be checked.</param>
        public bool CheckQuantity(bool checkMinQty)
        {
            // With checkMinQty false, the lower bound is only 0 (or Double.MinValue with
            // negatives). Intermediate text below the minimum survives typing. Example: with a
            // minimum of 0.000001, "0" passes while typing toward "0.5" but fails Validating.
            double minQty = checkMinQty ? m_minimumQuantity : (m_allowNegative ? Double.MinValue : 0);
            double dQty;
            int iQty;

            // Decides acceptability only. With 0 decimals, text must fit Int32, so "1.5" and
            // "3000000000" are rejected. With more decimals, text must parse in the invariant
            // culture. A negative decimal count fails both branches, so nothing is ever accepted.
            if (((Int32.TryParse(m_txtQuantity.Text, out iQty) && (NumbersOfDigitsAfterDecimal == 0)) ||
                (Double.TryParse(m_txtQuantity.Text, System.Globalization.NumberStyles.Any,
                                System.Globalization.CultureInfo.InvariantCulture, out dQty) && (NumbersOfDigitsAfterDecimal > 0))))
            {
                // parse to double because the two decimal digits might be displayed
                dQty = System.Convert.ToDouble(m_txtQuantity.Text, LocalizerHelper.GetDefaultCulture(null, true).NumberFormat);

                // With 0 decimals the gate passed only through Int32.TryParse, so iQty holds the
                // parsed value.
                if (NumbersOfDigitsAfterDecimal == 0)
                {
                    // check if the value is an integer number, but without integer cast because of big integer numbers
                    dQty = System.Convert.ToDouble(iQty);
                }

                if ((dQty >= minQty) && (dQty <= m_maxQuantity) && CheckCorrectNumberOfDecimalDigits(dQty))
                {
                    // A valid check also commits the value. Getters that call this method
                    // therefore pick up whatever the user typed. On failure the last valid value
                    // stays.
                    m_currentQuantity = dQty;
                    return true;
                }
            }                      

            return false;
        }

        /// <summary>
        /// If given double value of quantity has digit after dec. point aligned with quantity format
        /// given by NumberOfDigitsAfterDecimal property, method returns true otherwise returns false.
        /// </summary>
        /// <param name="dbValue">Double value of quantity to be checked.</param>
        protected bool CheckCorrectNumberOfDecimalDigits(double dbValue)
        {
            bool bRetVal = false;

            // The value is converted to decimal so that the scaling below is exact, not binary
            // floating point.
            decimal dcValue = System.Convert.ToDecimal(dbValue);

            // Scales by 10 per allowed digit. Example with 2 decimals: 1.25 becomes 125.00, which
            // passes; 1.255 becomes 125.5, which fails.
            for (int i = 0; i < m_numbersOfDigitsAfterDecimal; i++)
            {
                dcValue = dcValue * 10;
            }

            if ((dcValue - (System.Math.Floor(dcValue))) == 0)
            {
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Parses the current quantity and displays it in it's textbox.
        /// </summary>
        public void DisplayCurrentQuantity()
        {
            // Uses the same default culture as CheckQuantity and the key filter, so the displayed
            // separator is the one accepted while typing.
            m_txtQuantity.Text = FormattingHelper.TruncateDouble(m_currentQuantity, 0, LocalizerHelper.GetDefaultCulture(null, true));
        }

        /// <summary>
        /// Gets the current quantity (double) which is checked for validity before returning.
        /// </summary>
        /// <returns>Current quantity.</returns>
        public double CurrentQuantity
        {
            get
            {
                // Re-reads the text with the minimum applied. If the text is invalid, the last
                // valid value is returned.
                CheckQuantity(true);
                return m_currentQuantity;
            }
        }

        /// <summary>
        /// Gets the number of digits after decimal point.
        /// </summary>
        public int NumbersOfDigitsAfterDecimal
        {
            get { return m_numbersOfDigitsAfterDecimal; }
        }

        /// <summary>
        /// Gets the maximum quantity which is supported by this QuantityProvider.
        /// </summary>
        public double? MaxQuantity
        {
            get
            {
                // Never null. Double.MaxValue means unlimited.
                CheckQuantity(true);
                return m_maxQuantity;
            }            
        }

        /// <summary>
        /// Sets current quantity without a maximum check, so it may exceed MaxQuantity, which stays
        /// as it was.
        /// </summary>
        public void SetCurrentQuantity(double currentQuantity, int numberOfDecimals)
        {
            m_numbersOfDigitsAfterDecimal = numberOfDecimals;
            m_currentQuantity = FormattingHelper.FloorForDecimals(currentQuantity, m_numbersOfDigitsAfterDecimal);
            DisplayCurrentQuantity();
        }

        /// <summary>
        /// Sets current quantity.
        /// </summary>
        /// <param name="currentQuantity">Double value represents current quantity.</param>
        /// <param name="numberOfDecimals">Integer value which represents the length of numbers after decimal
        ///                                number. For quantity 0.25 would be passed value 2.</param>
        /// <param name="maximumQuantity">Double value which represents maximum quantity which could be
        ///                               set, null means that quantity is not limited. If this
        ///                               value is != null and is < 0, it's handled the same as null.</param>
        public void SetCurrentQuantity(double currentQuantity, int numberOfDecimals, double? maximumQuantity)
        {
            // Set first, because both max and current are floored with the new decimal count.
            m_numbersOfDigitsAfterDecimal = numberOfDecimals;

            if ((maximumQuantity == null) || (((double) maximumQuantity) < 0))
            {
                m_maxQuantity = Double.MaxValue;
            }
            else
            {
                m_maxQuantity = FormattingHelper.FloorForDecimals((double) maximumQuantity, m_numbersOfDigitsAfterDecimal);
            }

            currentQuantity = FormattingHelper.FloorForDecimals(currentQuantity, m_numbersOfDigitsAfterDecimal);

            // Not checked against the minimum. If current exceeds max, value and text stay as they
            // were, but decimals and max have already changed.
            if (currentQuantity <= m_maxQuantity)
            {
                m_currentQuantity = currentQuantity;
                DisplayCurrentQuantity();
            }
        }

        /// <summary>
        /// Sets current quantity.
        /// </summary>
        /// <param name="currentQuantity">Double value represents current quantity.</param>
        /// <param name="numberOfDecimals">Integer value which represents the length of numbers after decimal
        ///                                number. For quantity 0.25 would be passed value 2.</param>
        /// <param name="maximumQuantity">Double value which represents maximum quantity which could be
        ///                               set, null means that quantity is not limited. If this
        ///                               value is != null and is < 0, it's handled the same as null.</param>
        /// <param name="minimumQuantity">Double value which represents the minimum quantity which is
        ///                               displayed. The user is bound up with entering proper values.</param>
        public void SetCurrentQuantity(double currentQuantity, int numberOfDecimals, double? maximumQuantity, double? minimumQuantity)
        {
            // Decimals, max and min are all replaced before the range check below, even if the new
            // value is then rejected.
            m_numbersOfDigitsAfterDecimal = numberOfDecimals;

            // maximumQuantity
            if ((maximumQuantity == null) || (((double)maximumQuantity) < 0))
            {
                m_maxQuantity = Double.MaxValue;
            }
            else
            {
                m_maxQuantity = FormattingHelper.FloorForDecimals((double)maximumQuantity, m_numbersOfDigitsAfterDecimal);
            }

            // minimumQuantity
            if (minimumQuantity == null)
            {
                // Null restores the minimum implied by AllowZero and AllowNegative. Any non-null
                // value replaces it.
                SetMinimumQuantity();
            }
            else
            {
                m_minimumQuantity = FormattingHelper.FloorForDecimals((double)minimumQuantity, m_numbersOfDigitsAfterDecimal);
            }

            // Unlike the three-argument overload, the current value goes through RoundSAPDecimal
            // here, not FloorForDecimals.
            currentQuantity = FormattingHelper.RoundSAPDecimal(currentQuantity, m_numbersOfDigitsAfterDecimal);

            // An out-of-range value is dropped silently, and the previous value stays displayed.
            if ((currentQuantity <= m_maxQuantity) && currentQuantity >= m_minimumQuantity)
            {
                m_currentQuantity = currentQuantity;
                DisplayCurrentQuantity();
            }
        } 

        /// <summary>
        /// Gets or sets the string representing current quantity unit of measure.
        /// </summary>
        public string UOM
        {
            get
            {
                return m_uom;
            }
            set
            {
                m_uom = value;
                // UOM, InnerUOM and InnerQuantity each rebuild the label, so the order in which
                // they are set does not matter.
                ShowUom();
            }
        }

        /// <summary>
        /// Gets or sets the string representing current inner quantity unit of measure.
        /// </summary>
        public string InnerUOM
        {
            get
            {
                return m_innerUom;
            }
            set
            {
                m_innerUom = value;
                ShowUom();
            }
        }

        /// <summary>
        /// Gets or sets current inner quantity.
        /// </summary>
        public double InnerQuantity
        {
            get
            {
                return m_innerQuantity;
            }
            set
            {
                m_innerQuantity = value;
                ShowUom();
            }
        }

        /// <summary>
        /// Gets current quantity by inventory UOM as InnerQuantity * CurrentQuantity.
        /// </summary>
        public double CurrentQuantityByInventoryUOM
        {
            get
            {
                // Uses the stored value without re-reading the text. InnerQuantity defaults to 0,
                // so the result is 0 until it is set. Example: 3 × 12 = 36.
                return m_innerQuantity * m_currentQuantity;
            }
        }

        /// <summary>
        /// Event fired on key press over qty textbox.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_txtQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Reset on every key; set again below only for backspace (char 8).
            m_backKeyPressed = false;

            // Only the first character of the culture separator is compared.
            bool isDecimalSeparatorNotPresent =
                m_txtQuantity.Text.IndexOf(
                    LocalizerHelper.GetDefaultCulture(null, true).NumberFormat.NumberDecimalSeparator[0]) < 0;

            // Allowed keys: digits; backspace; '-' at any position and count; and one separator
            // ('.', ',' or the culture's) when decimals are allowed and none is present yet.
            // TextChanged reverts any invalid result.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') ||
                ((NumbersOfDigitsAfterDecimal != 0) && (e.KeyChar == '.' || e.KeyChar == ',' ||
                  e.KeyChar == LocalizerHelper.GetDefaultCulture(null, true).NumberFormat.NumberDecimalSeparator[0]) &&
                isDecimalSeparatorNotPresent) || e.KeyChar == (char)Keys.Back || e.KeyChar == '-')                    
            {

                if (e.KeyChar == (char)Keys.Back)
                {
                    m_backKeyPressed = true;
                }

                // it is ensured user will never use . or , as a decimal separator
                if ((NumbersOfDigitsAfterDecimal != 0) && ((e.KeyChar == '.' || e.KeyChar == ',')) &&
                    isDecimalSeparatorNotPresent)
                {
                    // Example: in a culture with ',' as separator, typing '.' inserts ','. The
                    // text then stays parseable with the default culture.
                    e.KeyChar = LocalizerHelper.GetDefaultCulture(null, true).NumberFormat.NumberDecimalSeparator[0];
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event fired on key press and release over qty textbox.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_txtQuantity_KeyEvent(object sender, KeyEventArgs e)
        {
            // Wired to KeyDown. The flag stays set until TextChanged consumes it or another key
            // goes down.
            m_delKeyPressed = e.KeyCode.ToString().Equals("Delete");
        }

        /// <summary>
        /// Event fired on changing value of quantity.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        protected void m_txtQuantity_TextChanged(object sender, EventArgs e)
        {
            // Setting Text below raises TextChanged again. The second pass sees valid text, so the
            // recursion stops.
            bool selectAll = false;
            
            // with Del key wait for keyup and do the checking
            if (!m_backKeyPressed)
            {
                // After a delete, empty or invalid text is replaced at once by the last valid
                // value.
                if (m_delKeyPressed)
                {
                    m_delKeyPressed = false;
                    if (!CheckQuantity(false))
                    {
                        m_txtQuantity.Text = m_currentQuantity.ToString(LocalizerHelper.GetDefaultCulture(null, true).NumberFormat);
                    }
                    // Selecting a short result lets the next digit replace it. Example: "5"
                    // deleted becomes "5" again, selected.
                    selectAll = (m_txtQuantity.Text.Length < 2);
                }

                else if (!CheckQuantity(false) && !String.IsNullOrEmpty(m_txtQuantity.Text) && (!m_allowNegative || m_txtQuantity.Text != "-"))
                {
                    // as you type - return to a valid number always
                    m_txtQuantity.Text = m_currentQuantity.ToString(LocalizerHelper.GetDefaultCulture(null, true).NumberFormat);
                }
            }
            else
            {
                // keyup is not detected for Back key, fill in the value removed by back ! (do not wait for keyup)
                if (!CheckQuantity(false))
                {
                    m_txtQuantity.Text = m_currentQuantity.ToString(LocalizerHelper.GetDefaultCulture(null, true).NumberFormat);
                }
                // Example: backspace on "7" yields "", which reverts to "7" and selects it.
                selectAll = (m_txtQuantity.Text.Length < 2);
            }

            if (selectAll)
            {
                m_txtQuantity.SelectAll();
            }
            // Cleared so that a later Text change made from code is not treated as a backspace.
            m_backKeyPressed = false;
        }
        
        /// <summary>
        /// Shows uom in quantity provider's textbox.
        /// </summary>
        public void ShowUom()
        {
            m_lblQuantityUom.Text = FormattingHelper.BuildUom(m_uom, m_innerQuantity, m_innerUom);
        }

        /// <summary>
        /// Focus event triggered in case control has focus.
        /// When control has focus focus is given back to it's textbox.
        /// </summary>
        /// <param name="a">Event arguments.</param>
        protected override void OnGotFocus(EventArgs a)
        {
            base.OnGotFocus(a);
            // The UserControl itself never keeps focus; it is passed on to the textbox.
            m_focusControl.Focus();
        }

        /// <summary>
        /// Gets a value indicating that given control or any of its child controls has the input focus.
        /// </summary>
        /// <returns>True if the control or any of its child controls is focused, otherwise false.</returns>
        public override bool Focused
        {
            get
            {
                // Only the textbox counts. Focus on either button reports false.
                return m_txtQuantity.Focused;
            }
        }

        /// <summary>
        /// Event handler triggered when the control is validated. Validation fails if the entered
        /// quantity is not valid.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        private void QuantityProvider_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Applies the real minimum. Cancel keeps focus inside the control until the text is
            // valid.
            if (!CheckQuantity(true))
            {
                e.Cancel = true;
            }
        }


        /// Decrement current quantity by one step of the smallest displayed decimal with SAP rounding considered.
        /// This methods checks that the resulting value is not below the minimum quantity. If so,
        /// the value is not decremented.
        public void DecrementCurrentQuantity()
        {
            // One step is 0.1^decimals. Example with 2 decimals: 1.00 becomes 0.99. With 0
            // decimals and the default minimum, 1 to 0 is rejected, so the value stays 1 with no
            // feedback.
            double roundedQty = FormattingHelper.RoundSAPDecimal(m_currentQuantity - Math.Pow(0.1, m_numbersOfDigitsAfterDecimal), m_numbersOfDigitsAfterDecimal);
            if (roundedQty >= m_minimumQuantity)
            {
                m_currentQuantity = roundedQty;
                DisplayCurrentQuantity();
            }
        }

        /// Set the minimum quantity. This method changes the validation criteria but does not change
        /// the currently displayed value. The current value should be changed if needed before changing
        /// the minimum quantity.
        private void SetMinimumQuantity()
        {
            // Changes only the bound. m_currentQuantity and the text are left as they are.
            if (m_allowNegative)
            {
                m_minimumQuantity = Double.MinValue;
            }
            else if (m_allowZero)
            {
                m_minimumQuantity = 0;
            }
            else
            {
                m_minimumQuantity = 0.000001;
            }
        }

        /// Increment current quantity by one step of the smallest displayed decimal considering rounding.
        public void IncrementCurrentQuantity()
        {
            // Example: 3 decimals give a step of 0.001.
            IncrementCurrentQuantity(Math.Pow(0.1, m_numbersOfDigitsAfterDecimal));
        }


        /// Increment current quantity by the given quantity.
        public void IncrementCurrentQuantity(double quantity)
        {
            TryIncrementCurrentQuantity(quantity);
        }

        /// <summary>
        /// Increments current quantity by a given value and rounds the CurrentQuantity according to SAP rounding mathematics.
        /// </summary>
        /// <param name="quantity">Value with which the CurrentQuantity will be incremented.</param>
        /// <returns>Returns True of the maximal quantity is not reached, otherwise returns false. Also if false is returned quantity is not incremented.</returns>
        public bool TryIncrementCurrentQuantity(double quantity)
        {
            // Only the maximum is checked, so a negative argument can take the value below the
            // minimum.
            double roundedQty = FormattingHelper.RoundSAPDecimal(m_currentQuantity + quantity, m_numbersOfDigitsAfterDecimal);
            return DisplayQuantityIfMaximumNotReached(roundedQty);
        }

        /// <summary>
        /// Increments current quantity by a given value and floors the CurrentQuantity according to SAP rounding mathematics.
        /// </summary>
        /// <param name="quantity">Value with which the CurrentQuantity will be incremented.</param>
        /// <returns>Returns True of the maximal quantity is not reached, otherwise returns false. Also if false is returned quantity is not incremented.</returns>
        public bool TryIncrementCurrentQuantityFloor(double quantity)
        {
            // Example with 2 decimals: 1.00 + 0.257 = 1.257, which floors to 1.25. The ceiling
            // variant gives 1.26. For negatives, floor moves toward minus infinity.
            double flooredQuantity = Math.Floor((m_currentQuantity + quantity) * Math.Pow(10, m_numbersOfDigitsAfterDecimal)) / Math.Pow(10, m_numbersOfDigitsAfterDecimal);
            return DisplayQuantityIfMaximumNotReached(flooredQuantity);
        }

        /// <summary>
        /// Increments current quantity by a given value and ceils the CurrentQuantity according to SAP rounding mathematics.
        /// </summary>
        /// <param name="quantity">Value with which the CurrentQuantity will be incremented.</param>
        /// <returns>Returns True of the maximal quantity is not reached, otherwise returns false. Also if false is returned quantity is not incremented.</returns>
        public bool TryIncrementCurrentQuantityCeiling(double quantity)
        {
            double ceiledQuantity = Math.Ceiling((m_currentQuantity + quantity) * Math.Pow(10, m_numbersOfDigitsAfterDecimal)) / Math.Pow(10, m_numbersOfDigitsAfterDecimal);
            return DisplayQuantityIfMaximumNotReached(ceiledQuantity);
        }

        /// <summary>
        /// Store, validate and display new or incremented quantity.
        /// </summary>
        /// <param name="quantity">Value for which the CurrentQuantity has been decided.</param>
        /// <returns>Returns True of the maximal quantity is not reached, otherwise returns false. Also if false is returned quantity is not incremented.</returns>
        private bool DisplayQuantityIfMaximumNotReached(double quantity)
        {
            // Returning false leaves both the value and the text unchanged.
            if (m_maxQuantity >= 0 && quantity > m_maxQuantity)
            {
                return false;
            }

            m_currentQuantity = quantity;
            DisplayCurrentQuantity();

            return true;
        }

        public new bool Focus()
        {
            // Hides Focus with new, so only calls through this type record Name.
            Utilities.ControlToFocus = Name;
            return base.Focus();
        }
    }
}
