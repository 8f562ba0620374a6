using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represent an SBO object with lines and special lines
    /// </summary>
    /// <typeparam name="T">The line type</typeparam>
    public abstract class SboDocument<T> : SboBusinessObject, ISboDocument where T : SboDocumentLine, new()
    {
        #region Fields and enums

        /// <summary>
        /// The wrapped COM document; every header property reads and writes through it, so it must
        /// be set by InitDocument before any property is used and is null after Dispose.
        /// </summary>
        private SAPbobsCOM.IDocuments m_documents;

        private SboDocumentLineCollection<T> m_documentLines;
        private SboDocumentSpecialLineCollection<SboDocumentSpecialLine> m_documentSpecialLines;
        private SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses> m_documentAdditionalExpenses;
        /// <summary>
        /// When true the wrapper collections start empty and are filled by callers rather than
        /// loaded from the COM line objects.
        /// </summary>
        private bool m_isNewDocument;
        #endregion

        #region Initializer

        /// <summary>
        /// Initializes the document object.
        /// </summary>
        /// <param name="doc">The SBO document.</param>
        /// <param name="isNewDocument">if set to <c>true</c> [is new document].</param>
        internal void InitDocument(SAPbobsCOM.IDocuments doc, bool isNewDocument)
        {
            // Must be assigned before the IsDocumentAllowedTo... checks below, because they read
            // DocObjectCodeEx from this field.
            m_documents = doc;
            m_isNewDocument = isNewDocument;
            // The line collection always exists, even for a new document, so Lines is never null
            // after initialization.
            m_documentLines = new SboDocumentLineCollection<T>(doc.Lines);
            // Published and final sales orders get no special line collection, so SpecialLines is
            // null for those object types and callers must check for null.
            if (this.IsDocumentAllowedToHaveSpecialLines())
            {
                m_documentSpecialLines = new SboDocumentSpecialLineCollection<SboDocumentSpecialLine>(doc.SpecialLines);
            }
            else
            {
                m_documentSpecialLines = null;
            }
            // Same object-type rule as for special lines: AdditionalExpenses is null for published
            // and final sales orders.
            if (this.IsDocumentAllowedToHaveAdditionalExpenses())
            {
                m_documentAdditionalExpenses = new SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses>(doc.Expenses);
            }
            else
            {
                m_documentAdditionalExpenses = null;
            }

            // Only an existing document has lines to mirror; a new document keeps its collections
            // empty so the wrappers stay index-aligned with lines added later.
            if (!m_isNewDocument)
            {
                AddAllDocumentLinesToList(m_documents);
                AddAllDocumentSpecialLinesToList(m_documents);
                AddAllDocumentAdditionalExpensesToList(m_documents);
            }
        }

        /// <summary>
        /// True unless the document's object code matches a published or final sales order.
        /// </summary>
        private bool IsDocumentAllowedToHaveAdditionalExpenses()
        {
            return !SboHelper.IsSameObjectType(SboObjectType.oPublishSalesOrder, m_documents.DocObjectCodeEx) && !SboHelper.IsSameObjectType(SboObjectType.oFinalSalesOrder, m_documents.DocObjectCodeEx);
        }
        /// <summary>
        /// Uses the same two excluded object types as the expenses check.
        /// </summary>
        private bool IsDocumentAllowedToHaveSpecialLines()
        {
            return !SboHelper.IsSameObjectType(SboObjectType.oPublishSalesOrder, m_documents.DocObjectCodeEx) && !SboHelper.IsSameObjectType(SboObjectType.oFinalSalesOrder, m_documents.DocObjectCodeEx);
        }

        /// <summary>
        /// Builds one wrapper per COM line, in COM order, so wrapper index j always refers to COM
        /// line j.
        /// </summary>
        private void AddAllDocumentLinesToList(SAPbobsCOM.IDocuments doc)
        {
            SAPbobsCOM.IDocument_Lines sboLines = doc.Lines;
            // The count is read once into i before the loop, so the loop covers exactly the lines
            // present at load time.
            for (int i = sboLines.Count, j = 0; j < i; j++)
            {
                // SetCurrentLine moves the shared COM cursor; the wrapper is created right after
                // so it is bound to line j.
                sboLines.SetCurrentLine(j);
                T line = new T();
                line.SetObjectAndLineNum(sboLines, j, false);
                m_documentLines.Add(line);
            }
        }

        /// <summary>
        /// Mirrors the special lines into wrappers by index, the same way as the regular lines.
        /// </summary>
        private void AddAllDocumentSpecialLinesToList(SAPbobsCOM.IDocuments doc)
        {
            // The null check also covers the case where the collection was not created for this
            // object type.
            if (this.IsDocumentAllowedToHaveSpecialLines()
                // We are not ready initialize document in case of removing document line manually where line count is not updated yet
                && m_documentSpecialLines != null)
            {
                SAPbobsCOM.IDocument_SpecialLines sboLines = doc.SpecialLines;
                for (int i = sboLines.Count, j = 0; j < i; j++)
                {
                    sboLines.SetCurrentLine(j);
                    SboDocumentSpecialLine line = new SboDocumentSpecialLine();
                    line.SetObjectAndLineNum(sboLines, j, false);
                    m_documentSpecialLines.Add(line);
                }
            }
        }

        /// <summary>
        /// Mirrors the additional expenses into wrappers by index, the same way as the regular
        /// lines.
        /// </summary>
        private void AddAllDocumentAdditionalExpensesToList(SAPbobsCOM.IDocuments doc)
        {
            if (this.IsDocumentAllowedToHaveAdditionalExpenses()
                // We are not ready initialize document in case of removing document line manually where line count is not updated yet
                && m_documentAdditionalExpenses != null)
            {
                SAPbobsCOM.IDocumentsAdditionalExpenses sboExpenses = doc.Expenses;
                for (int i = sboExpenses.Count, j = 0; j < i; j++)
                {
                    sboExpenses.SetCurrentLine(j);
                    SboDocumentAdditionalExpenses line = new SboDocumentAdditionalExpenses();
                    line.SetObjectAndLineNum(sboExpenses, j, false);
                    m_documentAdditionalExpenses.Add(line);
                }
            }
        }
        #endregion

        #region Public and Internal Member functions

        /// <summary>
        /// Gets the lines.
        /// </summary>
        /// <value>The lines.</value>
        [TordeniaLines]
        public SboDocumentLineCollection<T> Lines { get { return m_documentLines; } }

        /// <summary>
        /// Gets the special lines.
        /// </summary>
        /// <value>The special lines.</value>
        [TordeniaLines]
        public SboDocumentSpecialLineCollection<SboDocumentSpecialLine> SpecialLines { get { return m_documentSpecialLines; } }

        /// <summary>
        /// Gets the additional expenses.
        /// </summary>
        /// <value>The additional expenses.</value>
        [TordeniaLines]
        public SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses> AdditionalExpenses { get { return m_documentAdditionalExpenses; } }

        /// <summary>
        /// The SBO object that is wrapped by this instance.
        /// </summary>
        /// <value></value>
        [CLSCompliant(false)]
        protected SAPbobsCOM.IDocuments InternalSboDocument
        {
            get { return this.m_documents; }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the COM document once and clears the field so a second Dispose does not
            // release it again.
            if (m_documents != null)
            {
                Marshal.ReleaseComObject(m_documents);
                m_documents = null;
            }

            // The base cleanup runs after the COM reference is released, whether or not disposing
            // is true.
            base.Dispose(disposing);
        }
        #endregion

        #region IDocument Members

        /// <summary>
        /// Gets or sets the doc entry.
        /// </summary>
        /// <value>The document entry.</value>
        [SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
        public int DocEntry { get { return m_documents.DocEntry; } }

        /// <summary>
        /// Gets the document number.
        /// </summary>
        /// <value>The document number.</value>
        public int DocNumber { get { return m_documents.DocNum; } }

        /// <summary>
        /// Gets the doc total.
        /// </summary>
        /// <value>The doc total.</value>
        public double DocTotal { get { return m_documents.DocTotal; } }

        /// <summary>
        /// Gets or sets the contact person code.
        /// </summary>
        /// <value>The contact person code.</value>
        public int ContactPersonCode { get { return m_documents.ContactPersonCode; } set { m_documents.ContactPersonCode = value; } }

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>The card code.</value>
        public string CardCode { get { return m_documents.CardCode; } set { m_documents.CardCode = value; } }

        /// <summary>
        /// Gets or sets the customer name.
        /// </summary>
        /// <value>The customer name.</value>
        public string CardName { get { return m_documents.CardName; } set { m_documents.CardName = value; } }

        /// <summary>
        /// Gets or sets the federal tax ID.
        /// </summary>
        /// <value>The federal tax ID.</value>
        public string FederalTaxID { get { return m_documents.FederalTaxID; } set { m_documents.FederalTaxID = value; } }

        /// <summary>
        /// Gets or sets the documents owner.
        /// </summary>
        /// <value>The documents owner.</value>
        public int DocumentsOwner { get { return m_documents.DocumentsOwner; } set { m_documents.DocumentsOwner = value; } }

        /// <summary>
        /// Gets or sets the DocDate.
        /// </summary>
        /// <value>The DocDate.</value>
        public DateTime DocDate { get { return m_documents.DocDate; } set { m_documents.DocDate = value; } }

        /// <summary>
        /// Gets or sets the DocDueDate.
        /// </summary>
        /// <value>The DocDueDate.</value>
        public DateTime DocDueDate { get { return m_documents.DocDueDate; } set { m_documents.DocDueDate = value; } }

        /// <summary>
        /// Gets or sets the doc currency.
        /// </summary>
        /// <value>The doc currency.</value>
        public string DocCurrency { get { return m_documents.DocCurrency; } set { m_documents.DocCurrency = value; } }
        
        /// <summary>
        /// Gets or sets the document exchange rate (in case of foregin currency).
        /// </summary>
        /// <value>The doc rate.</value>
        public double DocRate { get { return m_documents.DocRate; } set { m_documents.DocRate = value; } }
        
        /// <summary>
        /// Gets or sets the payment group code.
        /// </summary>
        /// <value>The payment group code.</value>
        public int PaymentGroupCode { get { return m_documents.PaymentGroupCode; } set { m_documents.PaymentGroupCode = value; } }

        /// <summary>
        /// Gets or sets the doc object code ex.
        /// </summary>
        /// <value>The doc object code ex.</value>
        public string DocObjectCodeEx { get { return m_documents.DocObjectCodeEx; } set { m_documents.DocObjectCodeEx = value; } }

        /// <summary>
        /// Gets or sets the pay to code.
        /// </summary>
        /// <value>The pay to code.</value>
        public string PayToCode { get { return m_documents.PayToCode; } set { m_documents.PayToCode = value; } }

        /// <summary>
        /// Gets or sets the ship to code.
        /// </summary>
        /// <value>The ship to code.</value>
        public string ShipToCode { get { return m_documents.ShipToCode; } set { m_documents.ShipToCode = value; } }

        /// <summary>
        /// Gets or sets the series.
        /// </summary>
        /// <value>The series.</value>
        public int Series { get { return m_documents.Series; } set { m_documents.Series = value; } }

        /// <summary>
        /// Gets or sets the Address2.
        /// </summary>
        /// <value>The Address2.</value>
        public string Address2 { get { return m_documents.Address2; } set { m_documents.Address2 = value; } }

        /// <summary>
        /// Gets or sets whether partial supply is allowed.
        /// </summary>
        /// <value><c>true</c> if partial supply is allowed.</value>
        public bool PartialSupply
        {
            get
            {
                // Any value other than tYES, including tNO, reads as false.
                return m_documents.PartialSupply == SAPbobsCOM.BoYesNoEnum.tYES;
            }
            set
            {
                m_documents.PartialSupply = value
                    ? SAPbobsCOM.BoYesNoEnum.tYES
                    : SAPbobsCOM.BoYesNoEnum.tNO;
            }

        }
        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>The comments.</value>
        public string Comments { get { return m_documents.Comments; } set { m_documents.Comments = value; } }

        /// <summary>
        /// Gets or sets the NumAtCard.
        /// </summary>
        /// <value>The NumAtCard.</value>
        public string NumAtCard { get { return m_documents.NumAtCard; } set { m_documents.NumAtCard = value; } }

        /// <summary>
        /// Gets or sets the TransportationCode.
        /// </summary>
        /// <value>The TransportationCode.</value>
        public int TransportationCode { get { return m_documents.TransportationCode; } set { m_documents.TransportationCode = value; } }

        /// <summary>
        /// Gets or sets the GroupNum.
        /// </summary>
        /// <value>The GroupNum.</value>
        public int GroupNum { get { return m_documents.PaymentGroupCode; } set { m_documents.PaymentGroupCode = value; } }

        /// <summary>
        /// Gets or sets the LanguageCode.
        /// </summary>
        /// <value>The LanguageCode.</value>
        public int LanguageCode { get { return m_documents.LanguageCode; } set { m_documents.LanguageCode = value; } }

        /// <summary>
        /// Gets or sets the TaxDate.
        /// </summary>
        /// <value>The TaxDate.</value>
        public DateTime TaxDate { get { return m_documents.TaxDate; } set { m_documents.TaxDate = value; } }

        /// <summary>
        /// Gets or sets the trackign number.
        /// </summary>
        /// <value>The trackign number.</value>
        public string TrackingNumber { get { return m_documents.TrackingNumber; } set { m_documents.TrackingNumber = value; } }

        /// <summary>
        /// Branch ID
        /// </summary>
        /// <value>Branch ID</value>
        public int BranchID { get { return m_documents.BPL_IDAssignedToInvoice; } set { m_documents.BPL_IDAssignedToInvoice = value; } }

        /// <summary>
        /// Gives access to Shipping Unit ( Colli )
        /// </summary>
        /// <value></value>
        [CLSCompliant(false)]
        public SAPbobsCOM.DocumentPackages Packages { get { return m_documents.Packages; } }

        /// <summary>
        /// Gets uses defined field
        /// </summary>
        public object this[string name]
        {
            // Looks up the user field by name on each access; the value comes back as whatever
            // object type the field holds.
            get { return m_documents.UserFields.Fields.Item(name).Value; }
            set { m_documents.UserFields.Fields.Item(name).Value = value; }
        }

        /// <summary>
        /// Gets the SBO object.
        /// </summary>
        /// <value>The SBO object.</value>
        [CLSCompliant(false)]
        public SAPbobsCOM.IDocuments SboObject
        {
            get
            {
                return m_documents;
            }
        }
        #endregion
    }
}
