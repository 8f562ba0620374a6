/*
 * Wraps one line of a stock transfer request, where the lines are a single COM collection with a
 * movable current line. The parameterless constructor leaves the wrapper unbound with line -1.
 * SetObjectAndLineNum then binds it to an existing line, or CreateNewStockTransferRequestLine
 * appends a new one. Binding also fills the serial and batch number collections from the line's
 * sub-collections. Every property except LineNum, SerialNumbers, BatchNumbers and SboObject calls
 * SetLineNumber before touching the COM line. Dispose releases nothing.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("WTQ1")]
    public class SboStockTransferRequestLine : SboBusinessObject
    {
        private IStockTransfer_Lines m_lines;
        private SboSerialNumberCollection<SboSerialNumber> m_serialNumbers;
        private SboBatchNumberCollection<SboBatchNumber> m_batchNumbers;

        /// <summary>
        /// Holds -1 until the wrapper is bound; afterwards it is the index passed to
        /// SetCurrentLine.
        /// </summary>
        private int m_lineNumber;

        public SboStockTransferRequestLine()
        {
            m_lineNumber = -1;
        }

        /// <summary>
        /// Unlike the address and quantity-tier wrappers, this calls SetCurrentLine on every
        /// access, even when the cursor is already on this line.
        /// </summary>
        private void SetLineNumber()
        {
            m_lines.SetCurrentLine(m_lineNumber);
        }

        /// <summary>
        /// Returns the stored index without touching COM, so it also works while unbound and then
        /// returns -1.
        /// </summary>
        public int LineNum
        {
            get
            {
                return m_lineNumber;
            }
        }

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

        /// <summary>
        /// Maps to the COM field UnitsOfMeasurment.
        /// </summary>
        public double QuantityPerUom
        {
            get
            {
                SetLineNumber();
                return m_lines.UnitsOfMeasurment;
            }
            set
            {
                SetLineNumber();
                m_lines.UnitsOfMeasurment = value;
            }
        }

        /// <summary>
        /// Maps to the COM field WarehouseCode, while FromWarehouse below maps to
        /// FromWarehouseCode.
        /// </summary>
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
        /// Both directions cast by numeric value, so each SboInventoryLinkType member must carry
        /// the same number as its InvBaseDocTypeEnum counterpart, or the value read back names a
        /// different link type.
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
        /// User fields are read and written by name on the positioned line, passed as object
        /// without conversion.
        /// </summary>
        public object this[string name]
        {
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

        /// <summary>
        /// Binds to an existing line without moving the cursor. Serial numbers are loaded from the
        /// line's sub-collection, while the batch collection is created empty, with no link to the
        /// line's BatchNumbers.
        /// </summary>
        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(IStockTransfer_Lines lines, int lineNum, bool isNewLine)
        {
            m_lines = lines;
            m_lineNumber = lineNum;

            m_batchNumbers = new SboBatchNumberCollection<SboBatchNumber>();
            AddAllSerialNumbersToList(m_lines);
        }

        [CLSCompliant(false)]
        protected internal void CreateNewStockTransferRequestLine(IStockTransfer_Lines lines)
        {
            Fensanix.Foundation.Validate.IsNotNull(lines, "SboStockTransferRequestLines");
            m_lines = lines;

            // Add appends a line, and LineNum read right after it records the number that
            // SetLineNumber later passes to SetCurrentLine.
            m_lines.Add();
            m_lineNumber = m_lines.LineNum;

            // Both lists are built from the line just appended, so they hold whatever rows the new
            // line already carries, filtered as in the two helpers below.
            AddAllSerialNumbersToList(m_lines);
            AddAllBatchNumbersToList(m_lines);
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Releases nothing; m_lines and both number collections are left as they are.
            try
            {
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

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
        /// Walks every serial row by index. It keeps a row when the row is past row 0 or has a
        /// non-empty internal serial number, so a lone blank first row yields an empty list.
        /// Example: Count 1 with a blank row gives 0 items; Count 3 with a blank row 0 gives 2
        /// items, for rows 1 and 2. Each item is created with lines.LineNum, the line that is
        /// current in the COM collection when the helper runs, and the loop leaves the serial
        /// cursor on the last row.
        /// </summary>
        private void AddAllSerialNumbersToList(IStockTransfer_Lines lines)
        {
            m_serialNumbers = new SboSerialNumberCollection<SboSerialNumber>(lines.SerialNumbers);
            ISerialNumbers serialNums = lines.SerialNumbers;
            for (int j = 0; j < serialNums.Count; j++)
            {
                serialNums.SetCurrentLine(j);
                if (j > 0 || (!string.IsNullOrEmpty(serialNums.InternalSerialNumber)))
                {
                    SboSerialNumber sn = new SboSerialNumber(lines, lines.LineNum, j);
                    m_serialNumbers.Add(sn);
                }
            }
        }

        /// <summary>
        /// Applies the same filter to batch rows, testing BatchNumber on row 0. Each kept row is
        /// wrapped as SboBatchNumberAdd and stored as SboBatchNumber.
        /// </summary>
        private void AddAllBatchNumbersToList(IStockTransfer_Lines lines)
        {
            m_batchNumbers = new SboBatchNumberCollection<SboBatchNumber>(lines.BatchNumbers);
            IBatchNumbers batchNums = lines.BatchNumbers;
            for (int j = 0; j < batchNums.Count; j++)
            {
                batchNums.SetCurrentLine(j);
                if (j > 0 || (!string.IsNullOrEmpty(batchNums.BatchNumber)))
                {
                    SboBatchNumber bn = new SboBatchNumberAdd(lines, lines.LineNum, j);
                    m_batchNumbers.Add(bn);
                }
            }
        }

        /// <summary>
        /// Returns the raw lines collection. Its current line is wherever the last access left it,
        /// because this getter does not call SetLineNumber.
        /// </summary>
        [CLSCompliant(false)]
        public IStockTransfer_Lines SboObject
        {
            get { return m_lines; }
        }
    }
}
