/*
 * Describes one container line row of table TORDENIA_COLI as a document line. On top of
 * TordeniaBasicDocumentLine it adds a base document reference (type, entry and line) and three
 * quantities, each declared as a column through SboColumnDefinition.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("TORDENIA_COLI")]
    public class TordeniaContainerLine : TordeniaBasicDocumentLine
    {
        #region Fields
        private string m_baseType;
        /// <summary>
        /// BaseEntry and BaseLine are nullable in memory, so a newly built line holds null in both
        /// until a value is assigned.
        /// </summary>
        private Int32? m_baseEntry;
        private Int32? m_baseLine;
        /// <summary>
        /// Quantity, QuantityPerUom and OpenQuantity are nullable doubles with no CanBeNull
        /// setting, so an unknown quantity is kept as null, not 0.
        /// </summary>
        private Double? m_quantity;
        private Double? m_quantityPerUom;
        #endregion

        #region Public Properties

        [SboColumnDefinition(XmlNames.BaseType, CanBeNull = false)]
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        [SboColumnDefinition(XmlNames.BaseEntry, CanBeNull = false)]
        public Int32? BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        [SboColumnDefinition(XmlNames.BaseLine, CanBeNull = false)]
        public Int32? BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }

        [SboColumnDefinition("Quantity")]
        public Double? Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        [SboColumnDefinition(XmlNames.QuantityPerUom)]
        public Double? QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }

        [SboColumnDefinition(XmlNames.OpenQuantity)]
        public Double? OpenQuantity { get; set; }
        #endregion
    }
}
