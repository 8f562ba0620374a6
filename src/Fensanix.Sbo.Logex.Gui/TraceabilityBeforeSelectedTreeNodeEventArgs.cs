/*
 * Event data for a traceability tree node before it is selected. It holds an item-or-not flag, an
 * optional date range, item code and name, an optional batch number and best-before date, and
 * lists of item groups and warehouses. Unlike the OSE selection args, it has no Cancel flag,
 * because it derives from plain EventArgs.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Gui
{
    public class TraceabilityBeforeSelectedTreeNodeEventArgs: EventArgs
    {
        /// <summary>
        /// The null initializers on this and the other nullable fields have no effect, because the
        /// constructor assigns every field.
        /// </summary>
        private DateTime? m_fromDate = null;
        public DateTime? FromDate
        {
            get { return m_fromDate; }
            set { m_fromDate = value; }
        }

        private DateTime? m_tillDate = null;
        public DateTime? TillDate
        {
            get { return m_tillDate; }
            set { m_tillDate = value; }
        }

        private string m_itemCode;
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        private string m_itemName;
        public string ItemName
        {
            get { return m_itemName; }
            set { m_itemName = value; }
        }

        private string m_batchNumber = null;
        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

        private DateTime? m_bestBeforeDate = null;
        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }
        
        /// <summary>
        /// This is a bool, so it reads false when false is passed; it has no unset state like the
        /// nullable dates.
        /// </summary>
        private bool m_itemNode;
        public bool ItemNode
        {
            get { return m_itemNode; }
            set { m_itemNode = value; }
        }

        /// <summary>
        /// Stored as the reference the caller passes, so later changes to that list show through
        /// here, and a null argument stays null.
        /// </summary>
        public IList<int> ItemGroups { get; set; }

        public IList<string> SboWarehouses { get; set; }

        public TraceabilityBeforeSelectedTreeNodeEventArgs(
            bool itemNode, DateTime? fromDate, DateTime? tillDate, 
            string itemCode, string itemName,
            string batchNumber, DateTime? bestBeforeDate,
            IList<int> itemGroups, IList<string> sboWarehouses)
        {
            m_itemNode = itemNode;
            m_fromDate = fromDate;
            m_tillDate = tillDate;
            m_itemCode = itemCode;
            m_itemName = itemName;
            m_batchNumber = batchNumber;
            m_bestBeforeDate = bestBeforeDate;
            // Only ItemGroups and SboWarehouses are set through their auto-properties; every other
            // value is written straight into its backing field.
            ItemGroups = itemGroups;
            SboWarehouses = sboWarehouses;
        }
    }
}
