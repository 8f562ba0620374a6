using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Lined up location is place where ingredients are putted for the productionline.
    /// </summary>
    [SboObjectType("TORDENIA_LIUP")]
    [SboTableDefinition("TORDENIA_LIUP")]
    [SboBusinessObject(typeof(TordeniaLinedUpLocationProvider), true)]
    public class TordeniaLinedUpLocation : TordeniaDataInternalKey
    {
        /// <summary>
        /// Plain fields rather than an indexer into the row; the column definitions map them to the
        /// TORDENIA_LIUP table.
        /// </summary>
        private string m_productionLineCode;
        private string m_linedUpLocationCode;
        private int m_productionOrderLineNum;
        private int m_productionOrderDocEntry;
        /// <summary>
        /// The column is read and written through SboBooleanConvertor, so the stored form is that
        /// converter's, not a .NET bool.
        /// </summary>
        private bool m_ingredientMustBeProduced;

        /// <summary>
        /// Default constructor
        /// </summary>
        public TordeniaLinedUpLocation()
        {
        }

        /// <summary>
        /// Gets or sets the ProductionLineCode
        /// </summary>
        [SboColumnDefinition("ProductionLineCode", CanBeNull = false)]
        public String ProductionLineCode
        {
            get
            {
                // May be null until assigned, even though the column is declared not nullable;
                // saving relies on the caller setting it.
                return m_productionLineCode;
            }
            set
            {
                m_productionLineCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the LinedUpLocationCode
        /// </summary>
        [SboColumnDefinition("LinedUpLocationCode", CanBeNull = false)]
        public String LinedUpLocationCode
        {
            get
            {
                return m_linedUpLocationCode;
            }
            set
            {
                m_linedUpLocationCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the ProductionOrderLineNum
        /// </summary>
        [SboColumnDefinition("ProductionOrderLineNum", CanBeNull = false)]
        public int ProductionOrderLineNum
        {
            get
            {
                // Defaults to 0 when never set; together with ProductionOrderDocEntry it names one
                // production order line.
                return m_productionOrderLineNum;
            }
            set
            {
                m_productionOrderLineNum = value;
            }
        }

        /// <summary>
        /// Gets or sets the ProductionOrderDocEntry
        /// </summary>
        [SboColumnDefinition("ProductionOrderDocEntry", CanBeNull = false)]
        public int ProductionOrderDocEntry
        {
            get
            {
                return m_productionOrderDocEntry;
            }
            set
            {
                m_productionOrderDocEntry = value;
            }
        }

        /// <summary>
        /// Gets or sets the IngredientMustBeProduced.
        /// </summary>
        [SboColumnDefinition("IngredientMustBeProduced", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IngredientMustBeProduced
        {
            get
            {
                return m_ingredientMustBeProduced;
            }
            set
            {
                m_ingredientMustBeProduced = value;
            }
        }
    }
}
