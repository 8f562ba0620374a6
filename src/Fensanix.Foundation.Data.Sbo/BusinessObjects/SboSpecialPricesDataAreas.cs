/*
 * Wraps one data-area row of a special price. It shares the parent's data-area COM collection with
 * the other row wrappers and keeps its own row index. Every property and the user-field indexer
 * call SetLineNumber first, which moves the shared cursor to this row by RowNumber. Each wrapper
 * also owns a list of quantity-area wrappers, built at construction from whichever row is current
 * at that moment, so the cursor must already be on the intended row. A wrapper is bound to an
 * existing row by the two-argument constructor or SetObjectAndLineNum, or it appends a row through
 * the public constructor or CreateNewSpecialPricesDataAreas.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboSpecialPricesDataAreas : SboBusinessObject
    {
        private SAPbobsCOM.ISpecialPricesDataAreas m_specialPricesDataAreas = null;
        /// <summary>
        /// Row index in the shared collection. It is -1 until a constructor or method binds the
        /// wrapper to a row.
        /// </summary>
        private int m_internalRowNumber = -1;
        /// <summary>
        /// Built once per wrapper. SetObjectAndLineNum and CreateNewSpecialPricesDataAreas do not
        /// rebuild it.
        /// </summary>
        private Collection<SboSpecialPricesQuantityAreas> m_specialPricesQuantityAreas = null;

        /// <summary>
        /// Leaves the collection null with an empty quantity list, so every property throws until
        /// SetObjectAndLineNum or CreateNewSpecialPricesDataAreas binds a collection.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SboSpecialPricesDataAreas()
        {
            m_internalRowNumber = -1;
            m_specialPricesQuantityAreas = new Collection<SboSpecialPricesQuantityAreas>();
        }

        [CLSCompliant(false)]
        protected internal SboSpecialPricesDataAreas(SAPbobsCOM.ISpecialPricesDataAreas specialPricesDataAreas, int internalCode)
        {
            m_internalRowNumber = internalCode;
            m_specialPricesDataAreas = specialPricesDataAreas;
            m_specialPricesQuantityAreas = new Collection<SboSpecialPricesQuantityAreas>();
            // Reads the quantity areas of the current row, so the caller must have called
            // SetCurrentLine for internalCode first, as SboSpecialPrices does.
            AddAllSpecialPricesQuantityAreasToList(m_specialPricesDataAreas);
        }

        public SboSpecialPricesDataAreas(SboSpecialPrices sp)
        {
            Validate.IsNotNull(sp, "SboSpecialPrices");

            // Add appends a row and makes it current, so RowNumber and the quantity areas read
            // next belong to the new row. This wrapper is not added to the parent's
            // SpecialPricesDataAreas list.
            m_specialPricesDataAreas = sp.SboObject.SpecialPricesDataAreas;
            m_specialPricesDataAreas.Add();
            m_internalRowNumber = m_specialPricesDataAreas.RowNumber;
            m_specialPricesQuantityAreas = new Collection<SboSpecialPricesQuantityAreas>();
            AddAllSpecialPricesQuantityAreasToList(m_specialPricesDataAreas);
        }

        /// <summary>
        /// Builds one quantity-area wrapper per line, keyed by position; with two quantity lines,
        /// the keys are 0 and 1.
        /// </summary>
        private void AddAllSpecialPricesQuantityAreasToList(SAPbobsCOM.ISpecialPricesDataAreas sp)
        {
            ISpecialPricesQuantityAreas quantityAreas = sp.SpecialPricesQuantityAreas;
            for (int index = 0; index < quantityAreas.Count; ++index)
            {
                quantityAreas.SetCurrentLine(index);
                m_specialPricesQuantityAreas.Add(GetNewSpecialPricesQuantityAreasObject(quantityAreas, index));
            }
        }

        [CLSCompliant(false)]
        protected internal SboSpecialPricesQuantityAreas GetNewSpecialPricesQuantityAreasObject(SAPbobsCOM.ISpecialPricesQuantityAreas specialPricesQuantityAreas, int internalKey)
        {
            return new SboSpecialPricesQuantityAreas(specialPricesQuantityAreas, internalKey);
        }

        public Collection<SboSpecialPricesQuantityAreas> SpecialPricesQuantityAreas
        {
            get { return m_specialPricesQuantityAreas; }
        }

        /// <summary>
        /// Calls SetCurrentLine only when RowNumber differs from the stored index. A wrapper for
        /// row 1 with the cursor on row 0 moves the cursor; a repeat read on row 1 does not.
        /// </summary>
        private void SetLineNumber()
        {
            if (m_specialPricesDataAreas.RowNumber == m_internalRowNumber)
                return;

            m_specialPricesDataAreas.SetCurrentLine(m_internalRowNumber);
        }

        /// <summary>
        /// Read-only here; returns the row's BPCode.
        /// </summary>
        public string CardCode
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.BPCode;
            }
        }

        public int RowNumber
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.RowNumber;
            }
        }

        /// <summary>
        /// Returns the shared collection's Count, so every row wrapper of one special price gives
        /// the same number.
        /// </summary>
        public int Count
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.Count;
            }
        }

        public DateTime DateFrom
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.DateFrom;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.DateFrom = value;
            }
        }

        /// <summary>
        /// Maps to the COM property spelled Dateto.
        /// </summary>
        public DateTime DateTo
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.Dateto;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.Dateto = value;
            }
        }

        public double Discount
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.Discount;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.Discount = value;
            }
        }

        /// <summary>
        /// Read-only here; returns the row's ItemNo.
        /// </summary>
        public string ItemCode
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.ItemNo;
            }
        }

        public string PriceCurrency
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.PriceCurrency;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.PriceCurrency = value;
            }
        }

        public int PriceListNo
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.PriceListNo;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.PriceListNo = value;
            }
        }

        public double SpecialPrice
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.SpecialPrice;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.SpecialPrice = value;
            }
        }

        /// <summary>
        /// Stores true as tYES and false as tNO. On read, only tYES gives true.
        /// </summary>
        public bool AutoUpdate
        {
            get 
            {
                SetLineNumber();
                return m_specialPricesDataAreas.AutoUpdate == SAPbobsCOM.BoYesNoEnum.tYES; 
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.AutoUpdate = (value)? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO;
            }
        }

        /// <summary>
        /// Rebinds the wrapper to a collection and row without touching the quantity-area list
        /// built earlier.
        /// </summary>
        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.ISpecialPricesDataAreas specialPricesDataAreas, int rowNumber)
        {
            m_internalRowNumber = rowNumber;
            m_specialPricesDataAreas = specialPricesDataAreas;
        }

        /// <summary>
        /// After Add, the new row is current, so RowNumber gives its index. The quantity-area list
        /// is left unchanged.
        /// </summary>
        [CLSCompliant(false)]
        protected internal void CreateNewSpecialPricesDataAreas(SAPbobsCOM.ISpecialPricesDataAreas specialPricesDataAreas)
        {
            Validate.IsNotNull(specialPricesDataAreas, "specialPricesDataAreas");
            m_specialPricesDataAreas = specialPricesDataAreas;
            m_specialPricesDataAreas.Add();
            m_internalRowNumber = m_specialPricesDataAreas.RowNumber;
        }

        /// <summary>
        /// Exposes the shared data-area collection, not a single row. Reading through it sees
        /// whichever row the cursor is on at that moment.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SAPbobsCOM.ISpecialPricesDataAreas SboObject
        {
            get { return m_specialPricesDataAreas; }
        }

        /// <summary>
        /// Reads and writes user-defined fields by name. The cursor is moved to this wrapper's row
        /// first, as for the other properties.
        /// </summary>
        public object this[string name]
        {
            get
            {
                SetLineNumber();
                return m_specialPricesDataAreas.UserFields.Fields.Item(name).Value;
            }
            set
            {
                SetLineNumber();
                m_specialPricesDataAreas.UserFields.Fields.Item(name).Value = value;
            }
        }

        /// <summary>
        /// Drops this wrapper's reference to the COM collection and then always runs the base
        /// dispose. Nulling the field means any later property use of this wrapper fails.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_specialPricesDataAreas != null)
                {
                    // The collection belongs to the special price and is shared with the other row
                    // wrappers, so only this reference is dropped here.
                    m_specialPricesDataAreas = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
