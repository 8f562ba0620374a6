/*
 * Wraps one check line of an incoming payment. It shares the payment's Checks COM collection with
 * the other check wrappers and keeps its own line number. Every property calls SetLineNumber
 * first, so the shared cursor sits on this wrapper's line. A wrapper is bound to an existing line
 * by the two-argument constructor or SetObjectAndLineNum, or it appends a new line through the
 * public constructor or CreateNewPaymentChecks.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using SAPbobsCOM;
using Fensanix.Foundation;



namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboPaymentCheck : SboBusinessObject
    {
        private SAPbobsCOM.IPayments_Checks m_paymentCheck;
        private int m_lineNumber;

        /// <summary>
        /// Leaves the collection null, so properties throw until SetObjectAndLineNum or
        /// CreateNewPaymentChecks binds one.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SboPaymentCheck()
        {
            m_lineNumber = -1;
        }

        [CLSCompliant(false)]
        protected internal SboPaymentCheck(SAPbobsCOM.IPayments_Checks paymentCheck, int lineNumber)
        {
            m_lineNumber = lineNumber;
            m_paymentCheck = paymentCheck;
        }
        /// <summary>
        /// Add appends a line and makes it current, so the LineNum read next is the new line's
        /// number. This wrapper is not added to payment.Checks.
        /// </summary>
        public SboPaymentCheck(SboIncomingPayment payment)
        {
            Validate.IsNotNull(payment, "SboIncomingPayment");

            m_paymentCheck = payment.SboObject.Checks;
            m_paymentCheck.Add();
            m_lineNumber = m_paymentCheck.LineNum;
        }

        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IPayments_Checks paymentCheck, int lineNumber)
        {
            m_lineNumber = lineNumber;
            m_paymentCheck = paymentCheck;

        }

        [CLSCompliant(false)]
        protected internal void CreateNewPaymentChecks(SAPbobsCOM.IPayments_Checks lines)
        {
            Validate.IsNotNull(lines, "PaymentChecksLines");
            m_paymentCheck = lines;
            m_paymentCheck.Add();
            m_lineNumber = m_paymentCheck.LineNum;

        }

        /// <summary>
        /// Compares the cursor's LineNum with the stored number and calls SetCurrentLine only when
        /// they differ. The stored number is both the value compared and the index passed to
        /// SetCurrentLine.
        /// </summary>
        private void SetLineNumber()
        {
            if (m_paymentCheck.LineNum == m_lineNumber)
                return;

            m_paymentCheck.SetCurrentLine(m_lineNumber);
        }

        public string BankCode
        {
            get
            {
                SetLineNumber();
                return m_paymentCheck.BankCode;
            }
            set
            {
                SetLineNumber();
                m_paymentCheck.BankCode = value;
            }
        }

        public string CountryCode
        {
            get
            {
                SetLineNumber();
                return m_paymentCheck.CountryCode;
            }
            set
            {
                SetLineNumber();
                m_paymentCheck.CountryCode = value;
            }
        }

        public double CheckSum
        {
            get
            {
                SetLineNumber();
                return m_paymentCheck.CheckSum;
            }
            set
            {
                SetLineNumber();
                m_paymentCheck.CheckSum = value;
            }
        }

        public int CheckNumber
        {
            get
            {
                SetLineNumber();
                return m_paymentCheck.CheckNumber;
            }
            set
            {
                SetLineNumber();
                m_paymentCheck.CheckNumber = value;
            }
        }

        public int LineNum { get { SetLineNumber(); return m_paymentCheck.LineNum; } }


        /// <summary>
        /// Releases the COM collection reference held by this wrapper and nulls it so a repeated
        /// Dispose does not release it again. base.Dispose runs in finally even if the release
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_paymentCheck != null)
                {
                    Marshal.ReleaseComObject(m_paymentCheck);
                    m_paymentCheck = null;
                }
            }        
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
