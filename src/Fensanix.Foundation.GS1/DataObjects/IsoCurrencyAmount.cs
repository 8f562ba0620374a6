using Fensanix.Foundation.Common;
using System;

namespace Fensanix.Foundation.GS1.DataObjects
{
    /// <summary>
    /// Object describing an ISO currency amount.
    /// </summary>
    public class IsoCurrencyAmount
    {
        /// <summary>
        /// ISO Currency Code 4217, as designed by ANSI X3(1975).
        /// </summary>
        private string m_isoCode;

        #region Public properties

        /// <summary>
        /// ISO Currency Code 4217, as designed by ANSI X3(1975).
        /// </summary>
        public string IsoCode
        {
            get { return m_isoCode; }
            set {
                // A value is rejected when the validator returns an error, never by any other
                // test.
                FensanixError validationResult = GS1DataElementValidator.CheckFixedLength(value, 3);

                if (validationResult != null)
                {
                    throw new FensanixException(validationResult);
                }

                // Reached only after validation, so a failed assignment keeps the earlier code.
                m_isoCode = value;
            }
        }

        /// <summary>
        /// An amount
        /// </summary>
        public double Amount { get; set; }

        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public IsoCurrencyAmount()
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isoCode">ISO Currency Code 4217, as designed by ANSI X3(1975).</param>
        /// <param name="amount">An amount.</param>
        public IsoCurrencyAmount ( string isoCode, double amount )
        {
            // Goes through the validating setter, so a bad code throws from the constructor before
            // Amount is set.
            this.IsoCode = isoCode;
            this.Amount = amount;
        }

        #endregion
    }
}
