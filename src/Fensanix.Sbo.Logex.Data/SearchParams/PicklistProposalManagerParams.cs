/*
 * Holds the selection filters for a picklist proposal run: a document-type option, customer and
 * item-code ranges, a single SBO warehouse, item groups and an upper due date. Every member is a
 * mutable property over a private field.
 */
using System;
using System.Collections.Generic;
using PicklistProposalManagerController = Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;

namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    public class PicklistProposalManagerParams
    {
        /// <summary>
        /// Not assigned in the constructor, so DocumentType starts at the zero value of
        /// PicklistProposalManagerOptions.
        /// </summary>
        private PicklistProposalManagerController.PicklistProposalManagerOptions m_documentType;
        private string m_customerFrom;
        private string m_customerTo;
        private string m_sboWarehouse;
        private string m_itemCodeFrom;
        private string m_itemCodeTo;
        private IList<int> m_itemGroups;
        private DateTime? m_dueDateTo;

        public PicklistProposalManagerController.PicklistProposalManagerOptions DocumentType { get { return m_documentType; } set { m_documentType = value; } }
        public string CustomerFrom { get { return m_customerFrom; } set { m_customerFrom = value; } }
        public string CustomerTo { get { return m_customerTo; } set { m_customerTo = value; } }
        public string SboWarehouse { get { return m_sboWarehouse; } set { m_sboWarehouse = value; } }
        public string ItemCodeFrom { get { return m_itemCodeFrom; } set { m_itemCodeFrom = value; } }
        public string ItemCodeTo { get { return m_itemCodeTo; } set { m_itemCodeTo = value; } }
        public IList<int> ItemGroups { get { return m_itemGroups; } set { m_itemGroups = value; } }
        public DateTime? DueDateTo { get { return m_dueDateTo; } set { m_dueDateTo = value; } }

        /// <summary>
        /// Sets every field except m_documentType to null. Reference and nullable fields would
        /// start null anyway, so a new instance carries no customer, warehouse, item or due-date
        /// value.
        /// </summary>
        public PicklistProposalManagerParams()
        {
            m_customerFrom = null;
            m_customerTo = null;
            m_sboWarehouse = null;
            m_itemCodeFrom = null;
            m_itemCodeTo = null;
            m_itemGroups = null;
            m_dueDateTo = null;
        }
    }
}
