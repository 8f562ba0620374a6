using Fensanix.Foundation.Common;
using System;

namespace Fensanix.Foundation.GS1.DataObjects
{
    /// <summary>
    /// Object describing an ISO country code with approval number.
    /// </summary>
    public class IsoCountryApprovalNumber
    {
        /// <summary>
        /// An ISO Country Code ISO-3166-1.
        /// </summary>
        private string m_isoCode;

        #region Public properties

        /// <summary>
        /// An ISO Country Code ISO-3166-1.
        /// </summary>
        public string IsoCode
        {
            get { return m_isoCode; }
            set
            {
                // The length rule is the only check; a value that fails it throws a
                // FensanixException carrying the validator's error.
                FensanixError validationResult = GS1DataElementValidator.CheckFixedLength(value, 3);

                if (validationResult != null)
                {
                    throw new FensanixException(validationResult);
                }

                // Stored only after validation passes, so a rejected value leaves the previous
                // code in place.
                m_isoCode = value;
            }
        }

        /// <summary>
        /// An approval number
        /// </summary>
        public string ApprovalNumber { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public IsoCountryApprovalNumber()
        {
            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isoCode">An ISO Country Code ISO-3166-1.</param>
        /// <param name="approvalNumber">An approval number</param>
        public IsoCountryApprovalNumber ( string isoCode, string approvalNumber )
        {
            // Assigning through the property applies the three-character check, so construction
            // fails on an invalid code.
            this.IsoCode = isoCode;
            this.ApprovalNumber = approvalNumber;
        }

        #endregion

        /// <summary>
        /// Returns the value of this instance.
        /// </summary>
        /// <returns>ISO Code + approval number.</returns>
        public override string ToString ()
        {
            // Concatenated with no separator; the code's fixed length of three lets the approval
            // number be split off again.
            return this.IsoCode + this.ApprovalNumber;
        }
    }
}
