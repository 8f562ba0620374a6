/*
 * Wraps one invoice line of an incoming payment. It shares the payment's Invoices COM collection
 * with the other invoice wrappers and keeps its own line number. Every property calls
 * SetLineNumber first, so the shared cursor sits on this wrapper's line. A wrapper is bound to an
 * existing line by the two-argument constructor or SetObjectAndLineNum, or it appends a new line
 * through the public constructor or CreateNewPaymentInvoices.
 */
using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using SAPbobsCOM;
using Fensanix.Foundation;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboPaymentInvoice : SboBusinessObject
    {
        private SAPbobsCOM.IPayments_Invoices m_paymentInvoice;
        private int m_lineNumber;

        /// <summary>
        /// Leaves the collection null, so properties throw until SetObjectAndLineNum or
        /// CreateNewPaymentInvoices binds one.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SboPaymentInvoice()
        {
            m_lineNumber = -1;
        }
        [CLSCompliant(false)]
        protected internal SboPaymentInvoice(SAPbobsCOM.IPayments_Invoices paymentInvoice, int lineNumber)
        {
            m_lineNumber = lineNumber;
            m_paymentInvoice = paymentInvoice;
        }

        /// <summary>
        /// Add appends a line and makes it current, so the LineNum read next is the new line's
        /// number. This wrapper is not added to payment.Invoices.
        /// </summary>
        public SboPaymentInvoice(SboIncomingPayment payment)
        {
            Validate.IsNotNull(payment, "SboIncomingPayment");

            m_paymentInvoice = payment.SboObject.Invoices;
            m_paymentInvoice.Add();
            m_lineNumber = m_paymentInvoice.LineNum;
        }

        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IPayments_Invoices paymentInvoice, int lineNumber)
        {
            m_lineNumber = lineNumber;
            m_paymentInvoice = paymentInvoice;

        }

        [CLSCompliant(false)]
        protected internal void CreateNewPaymentInvoices(SAPbobsCOM.IPayments_Invoices lines)
        {
            Validate.IsNotNull(lines, "PaymentinvoicesLines");
            m_paymentInvoice = lines;
            m_paymentInvoice.Add();
            m_lineNumber = m_paymentInvoice.LineNum;

        }

        private void SetLineNumber()
        {
            if (m_paymentInvoice.LineNum == m_lineNumber)
                return;

            m_paymentInvoice.SetCurrentLine(m_lineNumber);
        }

        public int DocEntry
        {
            get
            {
                SetLineNumber();
                return m_paymentInvoice.DocEntry;
            }
            set
            {
                SetLineNumber();
                m_paymentInvoice.DocEntry = value;
            }
        }

        public int DocLine
        {
            get
            {
                SetLineNumber();
                return m_paymentInvoice.DocLine;
            }
            set
            {
                SetLineNumber();
                m_paymentInvoice.DocLine = value;
            }
        }

        /// <summary>
        /// The cast goes by underlying number between SboInvoiceType and BoRcptInvTypes, so their
        /// members must keep matching values.
        /// </summary>
        public SboInvoiceType InvoiceType
        {
            get
            {
                SetLineNumber();
                return (SboInvoiceType)m_paymentInvoice.InvoiceType;
            }
            set
            {
                SetLineNumber();
                m_paymentInvoice.InvoiceType = (SAPbobsCOM.BoRcptInvTypes)value;
            }
        }

        public int LineNum { get { SetLineNumber(); return m_paymentInvoice.LineNum; } }

        public double SumApplied
        {
            get
            {
                SetLineNumber();
                return m_paymentInvoice.SumApplied;
            }
            set
            {
                SetLineNumber();
                m_paymentInvoice.SumApplied = value;
            }
        }

        /// <summary>
        /// Releases this wrapper's collection reference and nulls it. base.Dispose runs in finally
        /// even if the release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_paymentInvoice != null)
                {
                    Marshal.ReleaseComObject(m_paymentInvoice);
                    m_paymentInvoice = null;
                }
            }        
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
