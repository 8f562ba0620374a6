/*
 * Describes moving one logistic unit, identified by an optional ID, an SSCC and a supplier pallet
 * number, together with the extended move lines for the items on it.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class LogisticUnitMove
    {
        private Collection<MoveItemInfoExtended> m_itemsOnLogisticUnit;
        private int? m_logisticUnitId;
        private string m_sscc;
        private string m_supplierPalletNumber;

        /// <summary>
        /// Creates the item collection here, so ItemsOnLogisticUnit is non-null after construction;
        /// the setter below can still replace it, including with null.
        /// </summary>
        public LogisticUnitMove()
        {
            m_itemsOnLogisticUnit = new Collection<MoveItemInfoExtended>();
        }

        /// <summary>
        /// Nullable, so null stands for a unit with no ID given; AllowReceptionWithoutLUID is a
        /// separate flag that defaults to false.
        /// </summary>
        public int? LogisticUnitId
        {
            get
            {
                return m_logisticUnitId;
            }
            set
            {
                m_logisticUnitId = value;
            }
        }

        public string SSCC
        {
            get
            {
                return m_sscc;
            }
            set
            {
                m_sscc = value;
            }
        }

        public string SupplierPalletNumber
        {
            get
            {
                return m_supplierPalletNumber;
            }
            set
            {
                m_supplierPalletNumber = value;
            }
        }

        public Collection<MoveItemInfoExtended> ItemsOnLogisticUnit
        {
            get
            {
                return m_itemsOnLogisticUnit;
            }
            set
            {
                m_itemsOnLogisticUnit = value;
            }
        }

        public bool AllowReceptionWithoutLUID { get; set; }
    }
}
