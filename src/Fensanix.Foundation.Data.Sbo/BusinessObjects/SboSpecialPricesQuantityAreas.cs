/*
 * Wraps one quantity tier, meaning one row of the quantity-areas collection held by a special
 * prices data area. That collection is a COM object with a movable current row. The wrapper keeps
 * the row index it stands for, and every accessor calls SetLineNumber first so the shared cursor
 * is on that row before any read or write. A wrapper is bound in one of three ways: at
 * construction, by appending through a parent SboSpecialPricesDataAreas, or later, after the
 * parameterless constructor. In the last case SetObjectAndLineNum binds it to an existing row and
 * CreateNewSpecialPricesQuantityAreas to a new one. Dispose only drops the reference.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboSpecialPricesQuantityAreas : SboBusinessObject
    {
        private ISpecialPricesQuantityAreas m_specialPricesQuantityAreas;
        /// <summary>
        /// Holds -1 while the wrapper is unbound; otherwise it is the row index compared with
        /// RowNumber and passed to SetCurrentLine.
        /// </summary>
        private int m_internalRowNumber;

        // constructor for creating an empty, non associated SboSpecialPricesQuantityAreas
        [CLSCompliant(false)]
        protected internal SboSpecialPricesQuantityAreas()
        {
            // Until a binding method runs, the collection field is null, so any property access
            // throws NullReferenceException inside SetLineNumber.
            m_internalRowNumber = -1;
        }

        // constructor for existing specialPricesQuantityAreas, called from table proxy methods or serializer
        [CLSCompliant(false)]
        protected internal SboSpecialPricesQuantityAreas(ISpecialPricesQuantityAreas specialPricesQuantityAreas, int internalCode)
        {
            // The internalCode argument is stored as the row index.
            m_internalRowNumber = internalCode;
            m_specialPricesQuantityAreas = specialPricesQuantityAreas;
        }

        // methods for adding a new specialPricesQuantityAreas to a ISpecialPricesQuantityAreas collection
        public SboSpecialPricesQuantityAreas(SboSpecialPricesDataAreas sp)
        {
            Validate.IsNotNull(sp, "SboSpecialPricesDataAreas");
            m_specialPricesQuantityAreas = sp.SboObject.SpecialPricesQuantityAreas;
            m_specialPricesQuantityAreas.Add();
            // Add appends a tier row, and RowNumber read right after it records the row the cursor
            // is on after the append, which becomes this wrapper's row.
            m_internalRowNumber = m_specialPricesQuantityAreas.RowNumber;
        }

        // SPDA - Special Prices Data Areas - 1 object BP + 1 object for all quantities per SAP catalogue number
        // SPQA - Special Prices Quantity Areas - N objects for Quantities per 1 object of SboSpecialPricesDataAreas
        // sets the position of the linked quantity areas collection
        private void SetLineNumber()
        {
            // Skips the COM call when the cursor is already on this row. For example, if this
            // wrapper is on row 2 and a sibling left the cursor on row 0, SetCurrentLine(2) moves
            // it back.
            if (m_specialPricesQuantityAreas.RowNumber == m_internalRowNumber)
                return;
            m_specialPricesQuantityAreas.SetCurrentLine(m_internalRowNumber);
        }

        public string CardCode
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.BPCode;
                    
            }
        }
        public int RowNumber
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.RowNumber;
            }
        }

        /// <summary>
        /// Count describes the whole collection, so positioning does not change it. For a data area
        /// with three tiers, each of the three wrappers reads the same value.
        /// </summary>
        public int Count
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.Count;
            }
        }

        /// <summary>
        /// Maps to the COM field Discountin.
        /// </summary>
        public double Discount
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.Discountin;
            }
            set
            {
                this.SetLineNumber();
                m_specialPricesQuantityAreas.Discountin = value;
            }
        }

        /// <summary>
        /// Read from the COM field ItemNo; there is no setter.
        /// </summary>
        public string ItemCode
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.ItemNo;
            }
        }

        public string PriceCurrency
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.PriceCurrency;
            }
            set
            {
                this.SetLineNumber();
                m_specialPricesQuantityAreas.PriceCurrency = value;
            }
        }

        public double SpecialPrice
        {
            get
            {

                this.SetLineNumber();
                return m_specialPricesQuantityAreas.SpecialPrice;
            }
            set
            {
                this.SetLineNumber();
                m_specialPricesQuantityAreas.SpecialPrice = value;
            }
        }

        public int SPDARowNumber
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.SPDARowNumber;
            }
        }

        public double Quantity
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.Quantity;
            }
            set
            {
                this.SetLineNumber();
                m_specialPricesQuantityAreas.Quantity = value;
            }
        }


        // methods for deserialization/update from II document
        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(ISpecialPricesQuantityAreas specialPricesQuantityAreas, int rowNumber)
        {
            m_internalRowNumber = rowNumber;
            m_specialPricesQuantityAreas = specialPricesQuantityAreas;
        }

        // methods for serialization from II document
        [CLSCompliant(false)]
        protected internal void CreateNewSpecialPricesQuantityAreas(ISpecialPricesQuantityAreas specialPricesQuantityAreas)
        {
            Validate.IsNotNull(specialPricesQuantityAreas, "specialPricesQuantityAreas");

            m_specialPricesQuantityAreas = specialPricesQuantityAreas;
            m_specialPricesQuantityAreas.Add();
            m_internalRowNumber = m_specialPricesQuantityAreas.RowNumber;
        }

        // user field accessor methods
        public object this[string name]
        {
            get
            {
                this.SetLineNumber();
                return m_specialPricesQuantityAreas.UserFields.Fields.Item(name).Value;
            }
            set
            {
                this.SetLineNumber();
                m_specialPricesQuantityAreas.UserFields.Fields.Item(name).Value = value;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Drops this wrapper's reference to the collection, which belongs to the parent data area
        /// and is shared with the sibling tier wrappers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_specialPricesQuantityAreas != null)
                {
                    m_specialPricesQuantityAreas = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
