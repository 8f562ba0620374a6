/*
 * Holds one business-object document in the shape XmlSerializer reads and writes. It has a header
 * row list typed by Q and a line list typed by S, plus fixed row lists for approvals, taxes,
 * expenses, serial and batch numbers, bins, packages and extensions, and the AdmInfo and
 * QueryParams blocks. Each member is backed by a field that stays null until its getter creates an
 * empty instance, so building code can add rows at once. On writing, the serializer asks each
 * member's ShouldSerialize method: a list is kept only when it holds rows, and each block only
 * when its field was ever set or read. The new() constraints give Q and S the parameterless
 * constructors XmlSerializer needs to create rows when reading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    /// <summary>
    /// The XML shape of a business-object document. Every list is created on first read and is left
    /// out of the XML when it is empty.
    /// </summary>
    public class TordeniaBOMBODocument<Q,S>
        where Q : TordeniaBOMBODocumentRow,new()
        where S : TordeniaBOMBODocumentLinesRow,new()   
    {
        /// <summary>
        /// Backing fields stay null until a getter runs. The ShouldSerialize methods for AdmInfo
        /// and QueryParams read these fields directly for that reason.
        /// </summary>
        private TordeniaBOMBODocumentAdmInfo admInfoField;

        /// <summary>
        /// Null here means QueryParams was never read or set, and ShouldSerializeQueryParams relies
        /// on that to leave the block out of the XML.
        /// </summary>
        private TordeniaBOMBODocumentQueryParams queryParamsField;

        /// <summary>
        /// Header rows of the caller's row type Q; Head reads entry 0 of this list through the
        /// property and returns it as the base row type.
        /// </summary>
        private List<Q> documentsField;
        
        /// <summary>
        /// Approval rows are a sibling list of the header rows rather than part of a row, so they
        /// have their own emptiness check.
        /// </summary>
        private List<TordeniaBOMBODocumentApprovalRequestsRow> document_ApprovalRequestsField;

        /// <summary>
        /// Line rows use the second type parameter S, so the serialized lines carry whatever
        /// members the chosen S declares.
        /// </summary>
        private List<S> document_LinesField;

        private List<TordeniaBOMBODocumentLineTaxJurisdictionsRow> lineTaxJurisdictionsField;

        private List<TordeniaBOMBODocumentExportProcessesRow> exportProcessesField;

        private List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> document_LinesAdditionalExpensesField;

        private List<TordeniaBOMBODocumentLineExpenseTaxJurisdictionsRow> lineExpenseTaxJurisdictionsField;

        private List<TordeniaBOMBODocumentWitholdingTaxLinesRow> withholdingTaxLinesField;

        private List<TordeniaBOMBODocumentSerialNumbersRow> serialNumbersField;

        private List<TordeniaBOMBODocumentBatchNumbersRow> batchNumbersField;

        private List<TordeniaBOMBODocumentLinesBinAllocationsRow> documentLinesBinAllocationsField;

        private List<TordeniaBOMBODocumentAdditionalExpensesRow> documentsAdditionalExpensesField;

        private List<TordeniaBOMBODocumentExpenseTaxJurisdictionsRow> docExpenseTaxJurisdictionsField;

        private List<TordeniaBOMBODocumentWithholdingTaxDataWTXRow> withholdingTaxDataWTXField;

        private List<TordeniaBOMBODocumentWitholdingTaxDataRow> withholdingTaxDataField;

        private List<TordeniaBOMBODocumentPackagesRow> documentPackagesField;

        private List<TordeniaBOMBODocumentPackageItemsRow> documentPackageItemsField;

        private List<TordeniaBOMBODocumentSpecialLinesRow> document_SpecialLinesField;

        private List<TordeniaBOMBODocumentTaxExtensionsRow> taxExtensionField;

        private List<TordeniaBOMBODocumentAddressExtensionsRow> addressExtensionField;

        /// <summary>
        /// No XmlElement or XmlArray attribute is given, so every member here is written under its
        /// own property name, and renaming a property changes the XML element name.
        /// </summary>
        public TordeniaBOMBODocumentAdmInfo AdmInfo
        {
            get
            {
                // Lazily creates the block. Reading this property therefore makes
                // ShouldSerializeAdmInfo return true afterwards.
                if (this.admInfoField == null) admInfoField = new TordeniaBOMBODocumentAdmInfo();
                return this.admInfoField;
            }
            set
            {
                // Assigning null returns the block to its untouched state, so
                // ShouldSerializeAdmInfo reports false until the next read recreates it.
                this.admInfoField = value;
            }
        }

        public TordeniaBOMBODocumentQueryParams QueryParams
        {
            get
            {
                // This uses the same lazy creation as AdmInfo, so even a read-only check of
                // QueryParams before serializing puts the block into the output.
                if (this.queryParamsField == null) queryParamsField = new TordeniaBOMBODocumentQueryParams();
                return this.queryParamsField;
            }
            set
            {
                // Assigning null lets ShouldSerializeQueryParams drop the block again.
                this.queryParamsField = value;
            }
        }

        /// <summary>
        /// Each entry is written as a "row" element and null entries are omitted. The same pattern
        /// applies to every list below.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<Q> Documents
        {
            // A getter never returns null, so callers can add to the list without checking it
            // first.
            get
            {
                // When XmlSerializer reads XML, it fetches the list through this getter and adds
                // the parsed rows to it, so the lazily created list is the one that receives them.
                if (this.documentsField == null) documentsField = new List<Q>();
                return this.documentsField;
            }
            set
            {
                // This stores the caller's list reference itself, so rows added to that list later
                // still appear here. A null assignment is replaced by a new empty list on the next
                // read.
                this.documentsField = value;
            }
        }

        /// <summary>
        /// Row is only the item element name. The wrapping element takes the property name, giving
        /// a Document_ApprovalRequests element with row children.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentApprovalRequestsRow> Document_ApprovalRequests
        {
            get
            {
                // The getter assigns the field before returning it, so repeated reads return the
                // same list and rows added through an earlier read are kept.
                if (this.document_ApprovalRequestsField == null) document_ApprovalRequestsField = new List<TordeniaBOMBODocumentApprovalRequestsRow>();
                return this.document_ApprovalRequestsField;
            }
            set
            {
                this.document_ApprovalRequestsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<S> Document_Lines
        {
            get
            {
                // A document whose lines were never added gets an empty list here on first read
                // and writes no Document_Lines element.
                if (this.document_LinesField == null) document_LinesField = new List<S>();
                return this.document_LinesField;
            }
            set
            {
                this.document_LinesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentLineTaxJurisdictionsRow> LineTaxJurisdictions
        {
            get
            {
                if (this.lineTaxJurisdictionsField == null) lineTaxJurisdictionsField = new List<TordeniaBOMBODocumentLineTaxJurisdictionsRow>();
                return this.lineTaxJurisdictionsField;
            }
            set
            {
                this.lineTaxJurisdictionsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentExportProcessesRow> ExportProcesses
        {
            get
            {
                if (this.exportProcessesField == null) exportProcessesField = new List<TordeniaBOMBODocumentExportProcessesRow>();
                return this.exportProcessesField;
            }
            set
            {
                this.exportProcessesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> Document_LinesAdditionalExpenses
        {
            get
            {
                if (this.document_LinesAdditionalExpensesField == null) document_LinesAdditionalExpensesField = new List<TordeniaBOMBODocumentLinesAdditionalExpensesRow>();
                return this.document_LinesAdditionalExpensesField;
            }
            set
            {
                this.document_LinesAdditionalExpensesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentLineExpenseTaxJurisdictionsRow> LineExpenseTaxJurisdictions
        {
            get
            {
                if (this.lineExpenseTaxJurisdictionsField == null) lineExpenseTaxJurisdictionsField = new List<TordeniaBOMBODocumentLineExpenseTaxJurisdictionsRow>();
                return this.lineExpenseTaxJurisdictionsField;
            }
            set
            {
                this.lineExpenseTaxJurisdictionsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentWitholdingTaxLinesRow> WithholdingTaxLines
        {
            get
            {
                if (this.withholdingTaxLinesField == null) withholdingTaxLinesField = new List<TordeniaBOMBODocumentWitholdingTaxLinesRow>();
                return this.withholdingTaxLinesField;
            }
            set
            {
                this.withholdingTaxLinesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentSerialNumbersRow> SerialNumbers
        {
            get
            {
                if (this.serialNumbersField == null) serialNumbersField = new List<TordeniaBOMBODocumentSerialNumbersRow>();
                return this.serialNumbersField;
            }
            set
            {
                this.serialNumbersField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentBatchNumbersRow> BatchNumbers
        {
            get
            {
                if (this.batchNumbersField == null) batchNumbersField = new List<TordeniaBOMBODocumentBatchNumbersRow>();
                return this.batchNumbersField;
            }
            set
            {
                this.batchNumbersField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentLinesBinAllocationsRow> DocumentLinesBinAllocations
        {
            get
            {
                if (this.documentLinesBinAllocationsField == null) documentLinesBinAllocationsField = new List<TordeniaBOMBODocumentLinesBinAllocationsRow>();
                return this.documentLinesBinAllocationsField;
            }
            set
            {
                this.documentLinesBinAllocationsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentAdditionalExpensesRow> DocumentsAdditionalExpenses
        {
            get
            {
                if (this.documentsAdditionalExpensesField == null) documentsAdditionalExpensesField = new List<TordeniaBOMBODocumentAdditionalExpensesRow>();
                return this.documentsAdditionalExpensesField;
            }
            set
            {
                this.documentsAdditionalExpensesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentExpenseTaxJurisdictionsRow> DocExpenseTaxJurisdictions
        {
            get
            {
                if (this.docExpenseTaxJurisdictionsField == null) docExpenseTaxJurisdictionsField = new List<TordeniaBOMBODocumentExpenseTaxJurisdictionsRow>();
                return this.docExpenseTaxJurisdictionsField;
            }
            set
            {
                this.docExpenseTaxJurisdictionsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentWithholdingTaxDataWTXRow> WithholdingTaxDataWTX
        {
            get
            {
                if (this.withholdingTaxDataWTXField == null) withholdingTaxDataWTXField = new List<TordeniaBOMBODocumentWithholdingTaxDataWTXRow>();
                return this.withholdingTaxDataWTXField;
            }
            set
            {
                this.withholdingTaxDataWTXField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentWitholdingTaxDataRow> WithholdingTaxData
        {
            get
            {
                if (this.withholdingTaxDataField == null) withholdingTaxDataField = new List<TordeniaBOMBODocumentWitholdingTaxDataRow>();
                return this.withholdingTaxDataField;
            }
            set
            {
                this.withholdingTaxDataField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentPackagesRow> DocumentPackages
        {
            get
            {
                if (this.documentPackagesField == null) documentPackagesField = new List<TordeniaBOMBODocumentPackagesRow>();
                return this.documentPackagesField;
            }
            set
            {
                this.documentPackagesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentPackageItemsRow> DocumentPackageItems
        {
            get
            {
                if (this.documentPackageItemsField == null) documentPackageItemsField = new List<TordeniaBOMBODocumentPackageItemsRow>();
                return this.documentPackageItemsField;
            }
            set
            {
                this.documentPackageItemsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentSpecialLinesRow> Document_SpecialLines
        {
            get
            {
                if (this.document_SpecialLinesField == null) document_SpecialLinesField = new List<TordeniaBOMBODocumentSpecialLinesRow>();
                return this.document_SpecialLinesField;
            }
            set
            {
                this.document_SpecialLinesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentTaxExtensionsRow> TaxExtension
        {
            get
            {
                if (this.taxExtensionField == null) taxExtensionField = new List<TordeniaBOMBODocumentTaxExtensionsRow>();
                return this.taxExtensionField;
            }
            set
            {
                this.taxExtensionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaBOMBODocumentAddressExtensionsRow> AddressExtension
        {
            get
            {
                if (this.addressExtensionField == null) addressExtensionField = new List<TordeniaBOMBODocumentAddressExtensionsRow>();
                return this.addressExtensionField;
            }
            set
            {
                this.addressExtensionField = value;
            }
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention; it drops the element when the list is
        /// empty. Reading the list here allocates it, but the empty check still applies.
        /// </summary>
        public virtual bool ShouldSerializeDocuments()
        {
            // For example, two header rows give a Count of 2, so this returns true and the
            // Documents element holds two row children. A new document has a Count of 0 and writes
            // no Documents element at all.
            return this.Documents != null && this.Documents.Count > 0;
        }

        /// <summary>
        /// These methods are virtual, so a subclass can override one to force or suppress an
        /// element, and XmlSerializer calls the override.
        /// </summary>
        public virtual bool ShouldSerializeDocument_ApprovalRequests()
        {
            return this.Document_ApprovalRequests != null && this.Document_ApprovalRequests.Count > 0;
        }

        public virtual bool ShouldSerializeDocument_Lines()
        {
            // An empty list produces no element rather than an empty one. When such XML is read
            // back, the getter still yields an empty list, so callers see Count 0 either way.
            return this.Document_Lines != null && this.Document_Lines.Count > 0;
        }

        public virtual bool ShouldSerializeLineTaxJurisdictions()
        {
            // The serializer finds each method only by the name ShouldSerialize followed by the
            // exact property name. A method whose name differs is not called, and the list element
            // is then written even when it is empty.
            return this.LineTaxJurisdictions != null && this.LineTaxJurisdictions.Count > 0;
        }

        public virtual bool ShouldSerializeExportProcesses()
        {
            return this.ExportProcesses != null && this.ExportProcesses.Count > 0;
        }

        public virtual bool ShouldSerializeDocument_LinesAdditionalExpenses()
        {
            return this.Document_LinesAdditionalExpenses != null && this.Document_LinesAdditionalExpenses.Count > 0;
        }

        public virtual bool ShouldSerializeLineExpenseTaxJurisdictions()
        {
            return this.LineExpenseTaxJurisdictions != null && this.LineExpenseTaxJurisdictions.Count > 0;
        }

        public virtual bool ShouldSerializeWithholdingTaxLines()
        {
            return this.WithholdingTaxLines != null && this.WithholdingTaxLines.Count > 0;
        }

        public virtual bool ShouldSerializeSerialNumbers()
        {
            // Serial rows are checked independently of Document_Lines, so they are written even
            // when the line list is empty.
            return this.SerialNumbers != null && this.SerialNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeBatchNumbers()
        {
            // Batch rows follow the same independent check as serial rows.
            return this.BatchNumbers != null && this.BatchNumbers.Count > 0;
        }

        public virtual bool ShouldSerializeDocumentLinesBinAllocations()
        {
            return this.DocumentLinesBinAllocations != null && this.DocumentLinesBinAllocations.Count > 0;
        }

        public virtual bool ShouldSerializeDocumentsAdditionalExpenses()
        {
            return this.DocumentsAdditionalExpenses != null && this.DocumentsAdditionalExpenses.Count > 0;
        }

        public virtual bool ShouldSerializeDocExpenseTaxJurisdictions()
        {
            return this.DocExpenseTaxJurisdictions != null && this.DocExpenseTaxJurisdictions.Count > 0;
        }

        public virtual bool ShouldSerializeWithholdingTaxDataWTX()
        {
            // WithholdingTaxDataWTX and WithholdingTaxData are separate lists with separate
            // checks, so filling one leaves the other out of the XML.
            return this.WithholdingTaxDataWTX != null && this.WithholdingTaxDataWTX.Count > 0;
        }

        public virtual bool ShouldSerializeWithholdingTaxData()
        {
            return this.WithholdingTaxData != null && this.WithholdingTaxData.Count > 0;
        }

        public virtual bool ShouldSerializeDocumentPackages()
        {
            // Packages and package items are checked separately, so a document can write packages
            // with no item rows, or item rows with no packages.
            return this.DocumentPackages != null && this.DocumentPackages.Count > 0;
        }

        public virtual bool ShouldSerializeDocumentPackageItems()
        {
            return this.DocumentPackageItems != null && this.DocumentPackageItems.Count > 0;
        }

        public virtual bool ShouldSerializeDocument_SpecialLines()
        {
            return this.Document_SpecialLines != null && this.Document_SpecialLines.Count > 0;
        }

        public virtual bool ShouldSerializeTaxExtension()
        {
            return this.TaxExtension != null && this.TaxExtension.Count > 0;
        }

        public virtual bool ShouldSerializeAddressExtension()
        {
            return this.AddressExtension != null && this.AddressExtension.Count > 0;
        }

        /// <summary>
        /// Checks the field rather than the property, because the property getter would create the
        /// block and always report true.
        /// </summary>
        public virtual bool ShouldSerializeAdmInfo()
        {
            return this.admInfoField != null;
        }

        public virtual bool ShouldSerializeQueryParams()
        {
            // This uses the same field-based check as AdmInfo. A document built only by filling
            // Documents, without reading either block, writes neither AdmInfo nor QueryParams.
            return this.queryParamsField != null;
        }

        /// <summary>
        /// Kept out of the XML. Reading it throws ArgumentOutOfRangeException when there are no
        /// documents.
        /// </summary>
        [XmlIgnore]
        public TordeniaBOMBODocumentRow Head => this.Documents[0];
    }
}
