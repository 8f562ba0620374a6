/*
 * Carries one production order's data to the screens in a serializable object: what item to make,
 * how much is left overall and in the current batch, the order's number and key, due date,
 * customer, unit, by-products and serial pool settings. Nearly every member is a plain get/set
 * pair over a private field or an auto-property, with no checks on the values assigned. Only
 * CurrentProdBatch and StillToProduceCurrentProdBatch change what they hand back on read. Nothing
 * is shared between instances, and properties can be set in any order.
 */
using System;
 
namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects
{
    /// <summary>
    /// [Serializable] lets formatter-based serializers copy every instance field, including the
    /// private backing fields, so any field added here must itself be serializable.
    /// </summary>
    [Serializable]
    public class ProductionInfo
    {
        string m_productionComments;
        public string ProductionComments
        {
            get { return m_productionComments; }
            set { m_productionComments = value; }
        }

        double m_stillToProduce;
        public double StillToProduce
        {
            get { return m_stillToProduce; }
            set { m_stillToProduce = value; }
        }

        string m_itemToProduce;
        public string ItemNameToProduce
        {
            get { return m_itemToProduce; }
            set { m_itemToProduce = value; }
        }

        string m_itemCodeToProduce;
        public string ItemCodeToProduce
        {
            get { return m_itemCodeToProduce; }
            set { m_itemCodeToProduce = value; }
        }

        int m_productionOrderNumber;
        public int ProductionOrderNumber
        {
            get { return m_productionOrderNumber; }
            set { m_productionOrderNumber = value; }
        }

        /// <summary>
        /// Stored separately from ProductionOrderNumber rather than derived from it, so setting one
        /// does not update the other and the two can disagree.
        /// </summary>
        string m_productionOrderNumberAsString;
        public string ProductionOrderNumberAsString
        {
            get { return m_productionOrderNumberAsString; }
            set { m_productionOrderNumberAsString = value; }
        }

        public int ProductionOrderDocEntry { get; set; }

        /// <summary>
        /// Nullable, so callers must handle an order that has no due date set.
        /// </summary>
        DateTime? m_dueDate;
        public DateTime? DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        string m_customer;
        public string Customer
        {
            get { return m_customer; }
            set { m_customer = value; }
        }

        string m_uom;
        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        public string CustomerAddress { get; set; }

        public bool IsDisassembly { get; set; }

        public int? NrOfBatches { get; set; }

        /// <summary>
        /// The backing field may hold null, but the getter below maps null to 1: set null and read
        /// 1, set 3 and read 3, set 0 and read 0.
        /// </summary>
        int? m_currentProdBatch;
        public int? CurrentProdBatch
        {
            get { return m_currentProdBatch == null ? 1 : m_currentProdBatch; }
            set { m_currentProdBatch = value; }
        }

        /// <summary>
        /// The field keeps the raw assigned value, negatives included; only the getter clamps it. A
        /// serializer copying fields therefore stores the unclamped number.
        /// </summary>
        double? m_stillToProducteCurrentProdBatch;
        public double? StillToProduceCurrentProdBatch
        {
            // Negative remainders read back as 0. A null stored value reads back as null.
            get { return m_stillToProducteCurrentProdBatch == null ? null : Math.Max(0, m_stillToProducteCurrentProdBatch.Value); }
            set { m_stillToProducteCurrentProdBatch = value; }
        }

        public double? ProdBatchQuantity { get; set; }

        public double PlannedQuantity { get; set; }

        /// <summary>
        /// An auto-property with no initializer, so it stays null until assigned and callers must
        /// check before enumerating it.
        /// </summary>
        public Fensanix.Foundation.Collections.TordeniaDictionary<string, int> ByProducts { get; set; }

        /// <summary>
        /// Nothing here links this flag to SerialNumberPoolCode, so a pool code can be set while
        /// the flag is false, and the reverse.
        /// </summary>
        public bool SerialManagingByPool { get; set; }
        public string SerialNumberPoolCode { get; set; }
    }
}
