/*
 * Wraps a special-price COM object, passing header properties straight through and exposing its
 * data areas as a list of row wrappers. The constructor walks the data-area collection once and
 * builds one SboSpecialPricesDataAreas per row; each of those in turn builds wrappers for its
 * quantity areas. All row wrappers share the one collection taken from the COM object and move its
 * cursor themselves, so this class does not touch the cursor after construction. Dispose releases
 * the COM object.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;
using IField = SAPbobsCOM.IField;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The Special Prices Business Object wrapper for the equally named BO of the VisualCOM API.
    /// 
    /// Please see the related documentation of the API for SAP Business One.
    /// <see cref="SAPbobsCOM.SpecialPrices" />
    /// </summary>
    [SboObjectType(SboObjectType.otSpecialPrices)]
    [SboTableDefinition("OSPP")]
    [SboBusinessObject(typeof(SboSpecialPricesProvider))]
    public class SboSpecialPrices : SboBusinessObject
    {
        private SAPbobsCOM.ISpecialPrices m_specialPrices = null;

        /// <summary>
        /// Holds the rows present at construction. Rows added later through the public
        /// SboSpecialPricesDataAreas constructor are not added here by this code.
        /// </summary>
        private Collection<SboSpecialPricesDataAreas> m_specialPricesDataAreas = null;
        [System.CLSCompliant(false)]
        protected internal SboSpecialPrices(SAPbobsCOM.ISpecialPrices sp)
        {
            m_specialPrices = sp;
            m_specialPricesDataAreas = new Collection<SboSpecialPricesDataAreas>();
            // Runs for every instance, since the constructor has no flag to skip it. An object
            // with no rows gives an empty list.
            AddAllSpecialPricesDataAreasToList(m_specialPrices);
        }

        private void AddAllSpecialPricesDataAreasToList(SAPbobsCOM.ISpecialPrices sp)
        {
            ISpecialPricesDataAreas dataAreas = sp.SpecialPricesDataAreas;
            for (int index = 0; index < dataAreas.Count; ++index)
            {
                // The cursor must be on the row before the wrapper is built, because its
                // constructor reads that row's quantity areas from the current line.
                dataAreas.SetCurrentLine(index);
                m_specialPricesDataAreas.Add(GetNewSpecialPricesDataAreasObject(dataAreas, index));
            }
        }

        [CLSCompliant(false)]
        protected internal SboSpecialPricesDataAreas GetNewSpecialPricesDataAreasObject(SAPbobsCOM.ISpecialPricesDataAreas specialPricesDataAreas, int internalKey)
        {
            return new SboSpecialPricesDataAreas(specialPricesDataAreas, internalKey);
        }
        [CLSCompliant(false)]
        protected internal SAPbobsCOM.ISpecialPrices SboObject
        {
            get { return m_specialPrices; }
        }

        [SboColumnDefinition("CardCode", IsPrimaryKey = false)]
        public string CardCode
        {
            get { return SboObject.CardCode; }
            set { SboObject.CardCode = value; }
        }

        [SboColumnDefinition("ItemCode", IsPrimaryKey = false)]
        public string ItemCode
        {
            get { return SboObject.ItemCode; }
            set { SboObject.ItemCode = value; }
        }

        [SboColumnDefinition("Currency", IsPrimaryKey = false)]
        public string Currency
        {
            get { return SboObject.Currency; }
            set { SboObject.Currency = value; }
        }

        [SboColumnDefinition("Discount", IsPrimaryKey =false)]
        public double DiscountPercent
        {
            get { return SboObject.DiscountPercent; }
            set { SboObject.DiscountPercent = value; }
        }

        [SboColumnDefinition("Price", IsPrimaryKey = false)]
        public double Price
        {
            get { return SboObject.Price; }
            set { SboObject.Price = value; }
        }

        [SboColumnDefinition("ListNum", IsPrimaryKey = false)]
        public int PriceListNum
        {
            get { return SboObject.PriceListNum; }
            set { SboObject.PriceListNum = value; }
        }

        /// <summary>
        /// Maps the bool onto BoYesNoEnum: true is stored as tYES and false as tNO. On read, only
        /// tYES gives true.
        /// </summary>
        public bool AutoUpdate
        {
            get { return SboObject.AutoUpdate == SAPbobsCOM.BoYesNoEnum.tYES; }
            set { SboObject.AutoUpdate = (value) ? SAPbobsCOM.BoYesNoEnum.tYES : SAPbobsCOM.BoYesNoEnum.tNO; }
        }

        public Collection<SboSpecialPricesDataAreas> SpecialPricesDataAreas
        {
            get { return m_specialPricesDataAreas; }
        }

        /// <summary>
        /// base.Dispose runs in finally even if the release throws. Nulling the field stops a
        /// second release on a repeated Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_specialPrices != null)
                {
                    Marshal.ReleaseComObject(m_specialPrices);
                    m_specialPrices = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
