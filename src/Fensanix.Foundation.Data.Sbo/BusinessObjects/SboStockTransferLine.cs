/*
 * Wraps one line of a stock transfer's lines COM collection, together with the serial and batch
 * numbers recorded on that line. The line number is stored in the wrapper, and every property
 * reapplies it to the shared collection cursor before touching a field. SetObjectAndLineNum binds
 * an existing line and CreateNewStockTransferLine binds an appended one. Both build the
 * serial-number list from the COM rows, but only CreateNewStockTransferLine fills the batch list
 * from them; the other leaves it empty. Accessing fields before either call fails because the
 * lines collection is still null.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="SboStockTransferLine"/> class.
    /// </summary>
    [SboTableDefinition("WTR1")]
    public class SboStockTransferLine : SboBusinessObject
    {
        #region Private members

        /// <summary>
        /// Collection shared with the other line wrappers of the same transfer; each accessor moves
        /// its current line.
        /// </summary>
        private SAPbobsCOM.IStockTransfer_Lines m_lines;
        /// <summary>
        /// Built from the COM serial rows when the wrapper is bound; null before that.
        /// </summary>
        private SboSerialNumberCollection<SboSerialNumber> m_serialNumbers;
        private SboBatchNumberCollection<SboBatchNumber> m_batchNumbers;
        /// <summary>
        /// -1 until the wrapper is bound.
        /// </summary>
        private int m_lineNumber;
        #endregion

        public SboStockTransferLine()
        {
            m_lineNumber = -1;
        }

        /// <summary>
        /// Calls SetCurrentLine on every access without first checking where the cursor is, so each
        /// property costs one COM call even when the line is already current.
        /// </summary>
        private void SetLineNumber()
        {
            m_lines.SetCurrentLine(m_lineNumber);
        }

        #region Public properties
        /// <summary>
        /// Returns the stored number without touching the COM object, so a wrapper that was never
        /// bound reports -1.
        /// </summary>
        public int LineNum
        {
            get { return m_lineNumber; }
        }

        /// <summary>
        /// Read-only; the value comes from the line's MeasureUnit.
        /// </summary>
        public string InventoryUOM
        {
            get
            {
                SetLineNumber();
                return m_lines.MeasureUnit;
            }
        }

        public string ItemCode
        {
            get
            {
                SetLineNumber();
                return m_lines.ItemCode;
            }
            set
            {
                SetLineNumber();
                m_lines.ItemCode = value;
            }
        }

        public string ItemDescription
        {
            get
            {
                SetLineNumber();
                return m_lines.ItemDescription;
            }
            set
            {
                SetLineNumber();
                m_lines.ItemDescription = value;
            }
        }

        public double UnitPrice
        {
            get
            {
                SetLineNumber();
                return m_lines.UnitPrice;
            }
            set
            {
                SetLineNumber();
                m_lines.UnitPrice = value;
            }
        }

        public string Currency
        {
            get
            {
                SetLineNumber();
                return m_lines.Currency;
            }
            set
            {
                SetLineNumber();
                m_lines.Currency = value;
            }
        }

        public double Price
        {
            get
            {
                SetLineNumber();
                return m_lines.Price;
            }
            set
            {
                SetLineNumber();
                m_lines.Price = value;
            }
        }

        public double Quantity
        {
            get
            {
                SetLineNumber();
                return m_lines.Quantity;
            }
            set
            {
                SetLineNumber();
                m_lines.Quantity = value;
            }
        }

        public string Warehouse
        {
            get
            {
                SetLineNumber();
                return m_lines.WarehouseCode;
            }
            set
            {
                SetLineNumber();
                m_lines.WarehouseCode = value;
            }
        }

        public string FromWarehouse
        {
            get
            {
                SetLineNumber();
                return m_lines.FromWarehouseCode;
            }
            set
            {
                SetLineNumber();
                m_lines.FromWarehouseCode = value;
            }
        }

        public int BaseEntry
        {
            get
            {
                SetLineNumber();
                return m_lines.BaseEntry;
            }
            set
            {
                SetLineNumber();
                m_lines.BaseEntry = value;
            }
        }

        /// <summary>
        /// Converts between the wrapper enum and the COM enum by numeric value, so members of the
        /// two enums must keep matching values.
        /// </summary>
        public SboInventoryLinkType BaseType
        {
            get
            {
                SetLineNumber();
                return (SboInventoryLinkType)m_lines.BaseType;
            }
            set
            {
                SetLineNumber();
                m_lines.BaseType = (SAPbobsCOM.InvBaseDocTypeEnum)value;
            }
        }

        public int BaseLine
        {
            get
            {
                SetLineNumber();
                return m_lines.BaseLine;
            }
            set
            {
                SetLineNumber();
                m_lines.BaseLine = value;
            }
        }

        public double Rate
        {
            get
            {
                SetLineNumber();
                return m_lines.Rate;
            }
            set
            {
                SetLineNumber();
                m_lines.Rate = value;
            }
        }


        /// <summary>
        /// Gets or sets the value of the specified user field.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The value of the field.</returns>
        public object this[string name]
        {
            // Reads or writes a user-defined field of this line by name.
            get
            {
                SetLineNumber();
                return m_lines.UserFields.Fields.Item(name).Value;
            }
            set
            {
                SetLineNumber();
                m_lines.UserFields.Fields.Item(name).Value = value;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Stores the collection and number, starts an empty batch list that is not filled from the
        /// COM batch rows, and then reads the serial rows. The cursor is not moved to lineNum
        /// first, so the serial rows read are those of whatever line is current at that moment.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IStockTransfer_Lines lines, int lineNum, bool isNewLine)
        {

            m_lines = lines;
            m_lineNumber = lineNum;
            m_batchNumbers = new SboBatchNumberCollection<SboBatchNumber>();
            AddAllSerialNumbersToList(m_lines);
        }

        /// <summary>
        /// Appends a new line and takes its number as reported after Add. It then lists the serial
        /// and batch rows of that new current line.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void CreateNewStockTransferLine(SAPbobsCOM.IStockTransfer_Lines lines)
        {
            Validate.IsNotNull(lines, "SboStockTransferLines");

            m_lines = lines;
            m_lines.Add();
            m_lineNumber = m_lines.LineNum;
            AddAllSerialNumbersToList(m_lines);
            AddAllBatchNumbersToList(m_lines);
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Only delegates to the base class; none of the COM objects or collections is released
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
        #region Serial batch numbers
        public SboSerialNumberCollection<SboSerialNumber> SerialNumbers
        {
            get
            {
                return m_serialNumbers;
            }
        }
        public SboBatchNumberCollection<SboBatchNumber> BatchNumbers
        {
            get
            {
                return m_batchNumbers;
            }
        }
        /// <summary>
        /// Walks every serial row by moving that collection's cursor. Row 0 is listed only if its
        /// InternalSerialNumber is non-empty, while every later row is listed regardless. Example:
        /// Count 1 with an empty first row gives an empty list, and Count 3 with an empty first row
        /// gives two entries, for indexes 1 and 2. Each entry is given the current line number and
        /// its row index.
        /// </summary>
        private void AddAllSerialNumbersToList(SAPbobsCOM.IStockTransfer_Lines lines)
        {
            m_serialNumbers = new SboSerialNumberCollection<SboSerialNumber>(lines.SerialNumbers);
            for (int index = 0; index < lines.SerialNumbers.Count; index++)
            {
                lines.SerialNumbers.SetCurrentLine(index);
                if (index > 0 || (!string.IsNullOrEmpty(lines.SerialNumbers.InternalSerialNumber)))
                {
                    var serialNumber = new SboSerialNumber(lines, lines.LineNum, index);
                    m_serialNumbers.Add(serialNumber);
                }

            }
        }

        /// <summary>
        /// Applies the same filter to batch rows using BatchNumber. Entries are created as
        /// SboBatchNumberAdd and stored in the SboBatchNumber collection.
        /// </summary>
        private void AddAllBatchNumbersToList(SAPbobsCOM.IStockTransfer_Lines lines)
        {
            m_batchNumbers = new SboBatchNumberCollection<SboBatchNumber>(lines.BatchNumbers);
            for (int index = 0; index < lines.BatchNumbers.Count; index++)
            {
                lines.BatchNumbers.SetCurrentLine(index);
                if (index > 0 || !string.IsNullOrEmpty(lines.BatchNumbers.BatchNumber))
                {
                    var batchNumber = new SboBatchNumberAdd(lines, lines.LineNum, index);
                    m_batchNumbers.Add(batchNumber);
                }

            }
        }

        #endregion
        /// <summary>
        /// Exposes the raw COM lines; the cursor is shared, so it may sit on another wrapper's line
        /// when read through this property.
        /// </summary>
        [System.CLSCompliant(false)]
        public SAPbobsCOM.IStockTransfer_Lines SboObject
        {
            get
            {
                return m_lines;
            }
        }
    }
}
