/*
 * Wraps an incoming payment COM object, exposing its header fields as attributed properties and
 * its check and invoice lines as lists of per-line wrappers. Header properties read and write the
 * COM object directly, with no cursor handling. Each line wrapper holds the shared sub-collection
 * and its own index, and positions the cursor itself. For an existing payment, the constructor
 * walks both sub-collections once and builds one wrapper per line. User-defined fields are reached
 * by name through the indexer, and Dispose releases the COM object.
 */
using System;
using Fensanix.Foundation;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System.Collections.ObjectModel;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The SboIncomingPayment Business Object wrapper for the equally named BO of the VisualCOM API.
    /// 
    /// Please see the related documentation of the API for SAP Business One.
    /// <see cref="SAPbobsCOM.Payments" />
    /// </summary>
    [SboObjectType(SboObjectType.otIncomingPayments)]
    [SboTableDefinition("ORCT")]
    [SboBusinessObject(typeof(SboIncomingPaymentProvider))]

    public class SboIncomingPayment : SboBusinessObject
    {
        private SAPbobsCOM.IPayments m_incomingPayment = null;
        /// <summary>
        /// Only the constructor fills this list. A check wrapper created later with the public
        /// SboPaymentCheck constructor is not added to it by this code.
        /// </summary>
        private Collection<SboPaymentCheck> m_paymentChecks;
        private Collection<SboPaymentInvoice> m_paymentInvoices;

        [CLSCompliant(false)]
        protected internal SboIncomingPayment(SAPbobsCOM.IPayments payment, bool isNewObject)
        {
            m_incomingPayment = payment;
            m_paymentChecks = new Collection<SboPaymentCheck>();
            m_paymentInvoices = new Collection<SboPaymentInvoice>();
            // When isNewObject is true, no lines are read and both lists start empty.
            if(!isNewObject)
            {
                AddAllChecksToList(m_incomingPayment);
                AddAllInvoicesToList(m_incomingPayment);
            }
        }

        private void AddAllChecksToList(SAPbobsCOM.IPayments payment)
        {
            IPayments_Checks checks = payment.Checks;
            for (int index = 0; index < checks.Count; ++index)
            {
                // The wrapper only stores the index and moves the cursor again on each access, so
                // this positioning is not what binds it to the line.
                checks.SetCurrentLine(index);
                m_paymentChecks.Add(GetNewChecksObject(checks, index));
            }
        }

        /// <summary>
        /// Returns a plain SboPaymentCheck bound to the shared Checks collection and the given line
        /// index.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SboPaymentCheck GetNewChecksObject(SAPbobsCOM.IPayments_Checks paymentChecks, int internalKey)
        {
            return new SboPaymentCheck(paymentChecks, internalKey);
        }

        private void AddAllInvoicesToList(SAPbobsCOM.IPayments payment)
        {
            IPayments_Invoices payments = payment.Invoices;
            for (int index = 0; index < payments.Count; ++index)
            {
                payments.SetCurrentLine(index);
                m_paymentInvoices.Add(GetNewInvoicesObject(payments, index));
            }
        }

        [CLSCompliant(false)]
        protected internal SboPaymentInvoice GetNewInvoicesObject(SAPbobsCOM.IPayments_Invoices invoices, int internalKey)
        {
            return new SboPaymentInvoice(invoices, internalKey);
        }

        /// <summary>
        /// Returns the raw COM payment. SboPaymentCheck and SboPaymentInvoice use it to reach the
        /// Checks and Invoices collections when they add lines.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbobsCOM.IPayments SboObject
        {
            get { return m_incomingPayment; }
        }

        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            get
            {
                return SboObject.CardCode;
            }
            set
            {
                SboObject.CardCode = value;
            }
        }

        [SboColumnDefinition("CardName")]
        public string CardName
        {
            get
            {
                return SboObject.CardName;
            }
            set
            {
                SboObject.CardName = value;
            }
        }

        /// <summary>
        /// Read-only because the value comes from the COM object. It is the column marked as
        /// primary key.
        /// </summary>
        [SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
        public int DocEntry
        {
            get
            {
                return SboObject.DocEntry;
            }
        }

        [SboColumnDefinition("DocDate")]
        public DateTime DocDate
        {
            get
            {
                return SboObject.DocDate;
            }
            set
            {
                SboObject.DocDate = value;
            }

        }

        [SboColumnDefinition("DocCurr")]
        public string DocCurrency
        {
            get
            {
                return SboObject.DocCurrency;
            }
            set
            {
                SboObject.DocCurrency = value;
            }
        }

        [SboColumnDefinition("Comments")]
        public string Remarks
        {
            get
            {
                return SboObject.Remarks;
            }
            set
            {
                SboObject.Remarks = value;
            }
        }

        /// <summary>
        /// The cast goes by underlying number between SboPaymentDocType and BoRcptTypes, so their
        /// members must keep matching values.
        /// </summary>
        [SboColumnDefinition("DocType")]
        public SboPaymentDocType DocType
        {
            get
            {
                return (SboPaymentDocType)SboObject.DocType;
            }
            set
            {
                SboObject.DocType = (SAPbobsCOM.BoRcptTypes)value;
            }
        }

        [SboColumnDefinition("TrsfrAcct")]
        public string TransferAccount
        {
            get
            {
                return SboObject.TransferAccount;
            }
            set
            {
                SboObject.TransferAccount = value;
            }
        }

        [SboColumnDefinition("TrsfrDate")]
        public DateTime TransferDate
        {
            get
            {
                return SboObject.TransferDate;
            }
            set
            {
                SboObject.TransferDate = value;
            }
        }

        [SboColumnDefinition("TrsfrRef")]
        public string TransferReference
        {
            get
            {
                return SboObject.TransferReference;
            }
            set
            {
                SboObject.TransferReference = value;
            }
        }
        [SboColumnDefinition("TrsfrSum")]
        public double TransferSum
        {
            get
            {
                return SboObject.TransferSum;
            }
            set
            {
                SboObject.TransferSum = value;
            }
        }

        /// <summary>
        /// Returns the live list, so callers can add or remove wrappers. Such changes do not add or
        /// remove lines in the COM object.
        /// </summary>
        public Collection<SboPaymentCheck> Checks
        {
            get
            {
                return m_paymentChecks;
            }

        }
        public Collection<SboPaymentInvoice> Invoices
        {
            get
            {
                return m_paymentInvoices;
            }

        }
        /// <summary>
        /// Works on the payment header itself, so unlike the line wrappers it does not move a
        /// cursor first.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return this.m_incomingPayment.UserFields.Fields.Item(name).Value;
            }
            set
            {
                this.m_incomingPayment.UserFields.Fields.Item(name).Value = value;
            }
        }
 
        /// <summary>
        /// The release sits in try so that base.Dispose still runs if it throws. Nulling the field
        /// keeps a second Dispose from releasing again. The wrappers in Checks and Invoices are not
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_incomingPayment != null)
                {
                    Marshal.ReleaseComObject(m_incomingPayment);
                    m_incomingPayment = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
