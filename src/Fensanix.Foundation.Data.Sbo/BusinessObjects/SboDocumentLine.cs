/*
 * Wraps one row of an SAP Business One IDocument_Lines collection, which exposes only one current
 * row at a time, so every property first moves the shared cursor back to this wrapper's row and
 * then reads or writes SboObject. A wrapper is bound either by SetObjectAndLineNum for an existing
 * row or by CreateNewDocLine, which appends a row. One of them must run before any property is
 * used, because SboObject and the user-field cache start unset. Binding also wraps the row's
 * serial numbers, batch numbers and, except for production issue and receipt lines, additional
 * expenses. User fields are looked up by name once and then cached until the next binding.
 */
using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {
    /// <summary>
    ///Wrapps columns of SAP Business one Document_Lines object.
    /// </summary>
    public abstract class SboDocumentLine : SboBusinessObject {

        /// <summary>
        /// Zero-based position of this row in the lines collection, passed to SetCurrentLine; -1
        /// until the wrapper is bound.
        /// </summary>
        private int m_lineNumberIndex;

        /// <summary>
        /// LineNum seen the last time the cursor was moved to this row. SetLineNumber compares it
        /// with the current row's LineNum to avoid needless SetCurrentLine calls.
        /// SetObjectAndLineNum leaves it at -1, so the first access after that binding moves the
        /// cursor.
        /// </summary>
        private int m_lineNumberValue;

        /// <summary>
        ///SboLine constructor, should only be created from SboCollection.Add method.
        /// </summary>
        protected internal SboDocumentLine() {
            m_lineNumberIndex = -1;
            m_lineNumberValue = -1;
        }
        
        /// <summary>
        /// If the current row's LineNum already equals the cached value, the cursor is taken to be
        /// on this row. Otherwise it moves to the stored index and caches that row's LineNum.
        /// Example: wrapper A has index 0 and LineNum 0, wrapper B has index 1 and LineNum 1. After
        /// reading B, reading A sees LineNum 1, which is not 0, so it calls SetCurrentLine(0) and
        /// caches 0.
        /// </summary>
        private void SetLineNumber() {
            if ((this.SboObject.LineNum == m_lineNumberValue)) {
                return;
            }
            this.SboObject.SetCurrentLine(m_lineNumberIndex);
            m_lineNumberValue = SboObject.LineNum;
        }

        /// <summary>
        ///BaseEntry.
        /// </summary>
        public int BaseEntry {
            get {
                // Repositioning comes first in every accessor, because another wrapper over the
                // same collection may have moved the cursor, and the value would otherwise come
                // from that other row.
                SetLineNumber();
                return SboObject.BaseEntry;
            }
            set {
                SetLineNumber();
                SboObject.BaseEntry = value;
            }
        }
        
        /// <summary>
        ///BaseType.
        /// </summary>
        public SboLinkDocumentType BaseType {
            get {
                SetLineNumber();
                // The conversion is a plain numeric cast, so each SboLinkDocumentType member's
                // value is the integer the API stores, and unknown integers pass through
                // unchanged.
                return (SboLinkDocumentType)SboObject.BaseType;
            }
            set {
                SetLineNumber();
                SboObject.BaseType = (int)value;
            }
        }
        
        /// <summary>
        ///TransactionType.
        /// </summary>
        [System.CLSCompliant(false)]
        public BoTransactionTypeEnum TransactionType {
            get {
                SetLineNumber();
                return SboObject.TransactionType;
            }
            set {
                SetLineNumber();
                SboObject.TransactionType = value;
            }
        }
        
        /// <summary>
        ///BaseLine.
        /// </summary>
        public int BaseLine {
            get {
                SetLineNumber();
                return SboObject.BaseLine;
            }
            set {
                SetLineNumber();
                SboObject.BaseLine = value;
            }
        }
        
        /// <summary>
        ///AccountCode.
        /// </summary>
        public string AccountCode {
            get {
                SetLineNumber();
                return SboObject.AccountCode;
            }
            set {
                SetLineNumber();
                SboObject.AccountCode = value;
            }
        }
        
        /// <summary>
        ///UnitPrice.
        /// </summary>
        public double UnitPrice {
            get {
                SetLineNumber();
                return SboObject.UnitPrice;
            }
            set {
                SetLineNumber();
                SboObject.UnitPrice = value;
            }
        }
        
        /// <summary>
        ///Currency.
        /// </summary>
        public string Currency {
            get {
                SetLineNumber();
                return SboObject.Currency;
            }
            set {
                SetLineNumber();
                SboObject.Currency = value;
            }
        }
        
        /// <summary>
        ///DiscountPercent.
        /// </summary>
        public double DiscountPercent {
            get {
                SetLineNumber();
                return SboObject.DiscountPercent;
            }
            set {
                SetLineNumber();
                SboObject.DiscountPercent = value;
            }
        }
        
        /// <summary>
        ///Quantity.
        /// </summary>
        public double Quantity {
            get {
                SetLineNumber();
                return SboObject.Quantity;
            }
            set {
                SetLineNumber();
                SboObject.Quantity = value;
            }
        }
        
        /// <summary>
        ///InventoryQuantity.
        /// </summary>
        public double InventoryQuantity {
            get {
                SetLineNumber();
                return SboObject.InventoryQuantity;
            }
            set {
                SetLineNumber();
                SboObject.InventoryQuantity = value;
            }
        }
        
        /// <summary>
        ///ProjectCode.
        /// </summary>
        public string ProjectCode {
            get {
                SetLineNumber();
                return SboObject.ProjectCode;
            }
            set {
                SetLineNumber();
                SboObject.ProjectCode = value;
            }
        }
        
        /// <summary>
        ///WarehouseCode.
        /// </summary>
        public string WarehouseCode {
            get {
                SetLineNumber();
                return SboObject.WarehouseCode;
            }
            set {
                SetLineNumber();
                SboObject.WarehouseCode = value;
            }
        }
        
        /// <summary>
        ///CostingCode.
        /// </summary>
        public string CostingCode {
            get {
                SetLineNumber();
                return SboObject.CostingCode;
            }
            set {
                SetLineNumber();
                SboObject.CostingCode = value;
            }
        }
        
        /// <summary>
        ///ItemCode.
        /// </summary>
        public string ItemCode {
            get {
                SetLineNumber();
                return SboObject.ItemCode;
            }
            set {
                SetLineNumber();
                SboObject.ItemCode = value;
            }
        }

        /// <summary>
        ///FreeText.
        /// </summary>
        public string FreeText {
            get {
                SetLineNumber();
                return SboObject.FreeText;
            }
            set {
                SetLineNumber();
                SboObject.FreeText = value;
            }
        }

        /// <summary>
        ///ItemDescription.
        /// </summary>
        public string ItemDescription {
            get {
                SetLineNumber();
                return SboObject.ItemDescription;
            }
            set {
                SetLineNumber();
                SboObject.ItemDescription = value;
            }
        }

        /// <summary>
        ///Price.
        /// </summary>
        public double Price {
            get {
                SetLineNumber();
                return SboObject.Price;
            }
            set {
                SetLineNumber();
                SboObject.Price = value;
            }
        }

        /// <summary>
        ///ShippingMethod.
        /// </summary>
        public int ShippingMethod {
            get {
                SetLineNumber();
                return SboObject.ShippingMethod;
            }
            set {
                SetLineNumber();
                SboObject.ShippingMethod = value;
            }
        }
        
        /// <summary>
        ///VatGroup.
        /// </summary>
        public string VatGroup {
            get {
                SetLineNumber();
                return SboObject.VatGroup;
            }
            set {
                SetLineNumber();
                SboObject.VatGroup = value;
            }
        }
        
        /// <summary>
        ///LineNum.
        /// </summary>
        public int LineNum {
            get {
                SetLineNumber();
                // Read-only, because LineNum is the key that SetLineNumber uses to recognise this
                // row.
                return SboObject.LineNum;
            }
        }
        
        /// <summary>
        ///QuantityPerUnit.
        /// </summary>
        public double QuantityPerUnit {
            get {
                SetLineNumber();
                // Maps to the API's UnitsOfMeasurment property and has no setter.
                return SboObject.UnitsOfMeasurment;
            }
        }
        
        /// <summary>
        ///UnitsOfMeasurement (UoM) alternate name for IDocument_Lines.MeasureUnit.
        /// </summary>
        public string UnitsOfMeasurement {
            get {
                SetLineNumber();
                // Maps to the API's MeasureUnit property.
                return SboObject.MeasureUnit;
            }
            set {
                SetLineNumber();
                SboObject.MeasureUnit = value;
            }
        }
        
        /// <summary>
        ///Usage.
        /// </summary>
        public string Usage {
            get {
                SetLineNumber();
                return SboObject.Usage;
            }
            set {
                SetLineNumber();
                SboObject.Usage = value;
            }
        }
        
        /// <summary>
        ///Rate.
        /// </summary>
        public double Rate {
            get {
                SetLineNumber();
                return SboObject.Rate;
            }
            set {
                SetLineNumber();
                SboObject.Rate = value;
            }
        }
        
        /// <summary>
        ///Generic column implementation.
        /// </summary>
        /// <param name="name">column name.</param>
        /// <returns>useField value</returns>
        public object this[string name] {
            get {
                SetLineNumber();
                // The Field object for a name is fetched once and reused from the cache. The
                // cursor is still repositioned first so that the value belongs to this row.
                return GetUserFieldFromCache(name).Value;
            }
            set {
                SetLineNumber();
                GetUserFieldFromCache(name).Value = value;
            }
        }
        
        /// <summary>
        ///Sets underlying object and line number.
        /// <param name="lineNum">zero based index number of the line being set</param>
        /// <param name="lines">IDocument_Lines which will be wrapped</param>
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(IDocument_Lines lines, int lineNum, bool isNewLine) {
            // Assigning UserFieldsFields also replaces the field cache, so fields cached from an
            // earlier binding are dropped.
            this.SboObject = lines;
            this.UserFieldsFields = SboObject.UserFields.Fields;
            m_lineNumberIndex = lineNum;
            // The batch collection is wrapped here without adding SboBatchNumber entries for
            // existing batch rows.
            this.BatchNumbers = new SboBatchNumberCollection<SboBatchNumber>(SboObject.BatchNumbers);
            // For production issue and receipt lines, AdditionalExpenses is not assigned here and
            // keeps its current value, which is null on a fresh instance.
            if (this.IsDocumentLineAllowedToHaveAdditionalExpenses()) {
                this.AdditionalExpenses = new SboDocumentLineAdditionalExpensesCollection<SboDocumentLineAdditionalExpenses>(SboObject.Expenses);
            }
            // Serial numbers are read from whichever row is current in lines at this moment.
            this.AddAllSerialNumbersToList(lines);
        }

        /// <summary>
        ///Creates new document line and adds corresponding batch and serial numbers, wraps underlying object.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void CreateNewDocLine(IDocument_Lines lines) {
            Fensanix.Foundation.Validate.IsNotNull(lines, "SboDocumentLines");
            this.SboObject = lines;
            this.UserFieldsFields = SboObject.UserFields.Fields;
            // LineNum and Count are read right after Add, with the new row taken as both current
            // and last. Example: with 2 existing rows, Count becomes 3 and the stored index is 2.
            this.SboObject.Add();
            m_lineNumberValue = SboObject.LineNum;
            m_lineNumberIndex = (SboObject.Count - 1);
            // The three helpers below read the sub-collections through lines, which is on the new
            // row, and replace any collections set earlier.
            this.AddAllSerialNumbersToList(lines);
            this.AddAllBatchNumbersToList(lines);
            this.AddAllAdditionalExpensesToList(lines);
        }

        /// <summary>
        /// Uses type tests, so subclasses of SboProductionIssueLine or SboProductionReceiptLine are
        /// excluded as well.
        /// </summary>
        private bool IsDocumentLineAllowedToHaveAdditionalExpenses() {
            return !(this is SboProductionIssueLine) && !(this is SboProductionReceiptLine);
        }

        /// <summary>
        ///IDocument_Lines underlying object.
        /// </summary>
        [System.CLSCompliant(false)]
        public IDocument_Lines SboObject { get; private set; }

        /// <summary>
        ///Disposes underlying IDocument_Lines instance.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only forwards to the base class; SboObject is neither released nor cleared here.
            base.Dispose(disposing);
        }

        /// <summary>
        ///SerialNumbers wrapped in SboSerialNumber object.
        /// </summary>
        public SboSerialNumberCollection<SboSerialNumber> SerialNumbers { get; private set; }

        /// <summary>
        ///BatchNumbers wrapped in SboBatchNumber object.
        /// </summary>
        public SboBatchNumberCollection<SboBatchNumber> BatchNumbers { get; private set; }

        /// <summary>
        ///AdditionalExpenses.
        /// </summary>
        public SboDocumentLineAdditionalExpensesCollection<SboDocumentLineAdditionalExpenses> AdditionalExpenses { get; private set; }

        /// <summary>
        /// Builds a new serial collection that replaces the previous one. Every row after the first
        /// is wrapped. The first row is wrapped only if its InternalSerialNumber is non-empty, so
        /// an untouched default row is not taken as data. Example: Count 1 with an empty serial
        /// gives no entries; Count 3 with an empty first row gives entries for rows 1 and 2.
        /// </summary>
        private void AddAllSerialNumbersToList(IDocument_Lines lines) {
            ISerialNumbers serialLines = lines.SerialNumbers;
            this.SerialNumbers = new SboSerialNumberCollection<SboSerialNumber>(serialLines);
            for (int i = 0, loopTo = serialLines.Count - 1; i <= loopTo; i++) {
                serialLines.SetCurrentLine(i);
                if (i > 0 || !string.IsNullOrEmpty(serialLines.InternalSerialNumber)) {
                    // Each entry records the owning lines object, the current LineNum and the
                    // serial row index i.
                    SboSerialNumber newSerial = new SboSerialNumber(lines, lines.LineNum, i);
                    this.SerialNumbers.Add(newSerial);
                }
            }
        }

        /// <summary>
        /// Uses the same empty-first-row rule as serial numbers, tested on BatchNumber, and creates
        /// the entries as SboBatchNumberAdd.
        /// </summary>
        private void AddAllBatchNumbersToList(IDocument_Lines lines) {
            IBatchNumbers batchLines = lines.BatchNumbers;
            this.BatchNumbers = new SboBatchNumberCollection<SboBatchNumber>(batchLines);
            for (int i = 0, loopTo = batchLines.Count - 1; i <= loopTo; i++) {
                batchLines.SetCurrentLine(i);
                if (i > 0 || !string.IsNullOrEmpty(batchLines.BatchNumber)) {
                    SboBatchNumber newBatch = new SboBatchNumberAdd(lines, lines.LineNum, i);
                    this.BatchNumbers.Add(newBatch);
                }
            }
        }

        /// <summary>
        /// Unlike the serial and batch helpers, this wraps every expense row with no
        /// empty-first-row check. For production issue and receipt lines it sets AdditionalExpenses
        /// to null.
        /// </summary>
        private void AddAllAdditionalExpensesToList(IDocument_Lines lines) {
            if (this.IsDocumentLineAllowedToHaveAdditionalExpenses()) {
                IDocument_LinesAdditionalExpenses additionalExpenseLines = lines.Expenses;
                this.AdditionalExpenses = new SboDocumentLineAdditionalExpensesCollection<SboDocumentLineAdditionalExpenses>(additionalExpenseLines);
                for (int i = 0, loopTo = additionalExpenseLines.Count - 1; i <= loopTo; i++) {
                    additionalExpenseLines.SetCurrentLine(i);
                    SboDocumentLineAdditionalExpenses newAdditionalExpense = new SboDocumentLineAdditionalExpenses(lines, lines.LineNum, i);
                    this.AdditionalExpenses.Add(newAdditionalExpense);
                }
            }
            else {
                this.AdditionalExpenses = null;
            }
        }
        
        /// <summary>
        ///Get open Quantity for this line .
        /// </summary>
        public double OpenQuantity {
            // Read-only; returns the API's RemainingOpenQuantity for this row.
            get {
                SetLineNumber();
                return this.SboObject.RemainingOpenQuantity;
            }
        }
        
        /// <summary>
        ///UoMEntry.
        /// </summary>
        public int UoMEntry {
            get {
                SetLineNumber();
                return SboObject.UoMEntry;
            }
            set {
                SetLineNumber();
                SboObject.UoMEntry = value;
            }
        }
        
        /// <summary>
        ///BPCatalogNumber.
        /// </summary>
        public string BPCatalogNumber {
            get {
                SetLineNumber();
                // BPCatalogNumber maps to the API's SupplierCatNum property.
                return SboObject.SupplierCatNum;
            }
            set {
                SetLineNumber();
                SboObject.SupplierCatNum = value;
            }
        }
        
        /// <summary>
        ///TreeType.
        /// </summary>
        [System.CLSCompliant(false)]
        public BoItemTreeTypes TreeType {
            get {
                SetLineNumber();
                return this.SboObject.TreeType;
            }
        }
        
        /// <summary>
        ///LineTotal.
        /// </summary>
        public double LineTotal {
            get {
                SetLineNumber();
                return SboObject.LineTotal;
            }
            set {
                SetLineNumber();
                SboObject.LineTotal = value;
            }
        }
        
        private SAPbobsCOM.Fields m_userFieldsFields;

        /// <summary>
        /// Caches Field objects by user-field name. It is null until UserFieldsFields is first
        /// assigned, so the indexer fails before binding.
        /// </summary>
        private TordeniaDictionary<string, SAPbobsCOM.Field> m_userFieldsCache;

        /// <summary>
        ///User Field Fields.
        /// </summary>
        private SAPbobsCOM.Fields UserFieldsFields {
            get {
                return this.m_userFieldsFields;
            }
            set {
                // A fresh cache is created before the new Fields is stored, so no Field from
                // another Fields object survives a rebinding.
                m_userFieldsCache = new TordeniaDictionary<string, SAPbobsCOM.Field>();
                m_userFieldsFields = value;
            }
        }

        /// <summary>
        /// On a miss, the field is fetched with Fields.Item(name) and then added. If Item throws,
        /// nothing is cached. A repeated name hits TryGetValue, so Add never sees a duplicate key.
        /// </summary>
        private SAPbobsCOM.Field GetUserFieldFromCache(string name)
        {
            SAPbobsCOM.Field field;
            if (!m_userFieldsCache.TryGetValue(name, out field))
            {
                field = this.UserFieldsFields.Item(name);
                m_userFieldsCache.Add(name, field);
            }

            return field;
        }
    }
}
