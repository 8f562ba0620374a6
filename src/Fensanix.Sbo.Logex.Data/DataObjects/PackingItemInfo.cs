using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Holds information about an item which qontains information for the packing
    /// </summary>
    [Serializable]
    public class PackingItemInfo
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the list of serial numbers.
        /// </summary>
        /// <value>
        /// The list of serial numbers.
        /// </value>
        public Collection<string> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        /// <value>The item code.</value>
        public string ItemCode
        {
            // Unlike some other carriers, ListOfSerialNumbers here is a plain auto-property and
            // stays null until assigned.
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Gets or sets the item transactional info key.
        /// </summary>
        /// <value>The item transactional info key.</value>
        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Gets or sets the description of the item.
        /// </summary>
        /// <value>The name of the item.</value>
        public string ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }

        /// <summary>
        /// Gets or sets the best before date.
        /// </summary>
        /// <value>The best before date.</value>
        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }

        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public double Quantity
        {
            get { return m_quantity; }
            // Quantity is unscaled. Multiply by QuantityPerUom to get base units, e.g. 3 boxes at
            // 12 per box gives 36.
            set { m_quantity = value; }
        }

        /// <summary>
        /// Gets or sets quantity expressed in second unit of measure.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Gets or sets whether the quantity was measured in UOM2 quantity.
        /// </summary>
        public bool IsMeasuredQuantityUom2 { get; set; }

        /// <summary>
        /// Gets or sets the location code.
        /// </summary>
        /// <value>The location code.</value>
        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        /// <summary>
        /// Gets or sets the quality status code.
        /// </summary>
        /// <value>The quality status code.</value>
        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        /// <summary>
        /// Gets or sets the logistic unit ident key.
        /// </summary>
        /// <value>The logistic unit ident key.</value>
        public int? LogisticUnitIdentKey
        {
            get { return m_logisticUnitIdentKey; }
            set { m_logisticUnitIdentKey = value; }
        }

        /// <summary>
        /// Gets or sets the pick list line ID.
        /// </summary>
        /// <value>The pick list line ID.</value>
        public int? PickListLineID
        {
            get { return m_pickListLineID; }
            set { m_pickListLineID = value; }
        }

        /// <summary>
        /// Gets or sets the doc entry of the picklist this item was picked from.
        /// </summary>
        /// <value>The doc entry.</value>
        public int PickListDocEntry
        {
            // PickListDocEntry, MoveDocEntry and MoveLineNum are non-nullable, so 0 stands for
            // "not set" where no picklist or stock transfer exists.
            get { return m_pickListDocEntry; }
            set { m_pickListDocEntry = value; }
        }
        
        /// <summary>
        /// Gets or sets the pick list line num.
        /// </summary>
        /// <value>The pick list line num.</value>
        public int? PickListLineNum { get; set; }

        /// <summary>
        /// Gets or sets the doc entry of the stock transfer this item was loaded to.
        /// </summary>
        /// <value>The doc entry.</value>
        public int MoveDocEntry
        {
            get { return m_moveDocEntry; }
            set { m_moveDocEntry = value; }
        }
        
        /// <summary>
        /// Gets or sets the line num of the stock transfer this item was loaded to.
        /// </summary>
        /// <value>The line num.</value>
        public int MoveLineNum
        {
            get { return m_moveLineNum; }
            set { m_moveLineNum = value; }
        }
        
        /// <summary>
        /// Gets or sets the Unit Of Measurement.
        /// </summary>
        /// <value>The UOM.</value>
        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        /// <summary>
        /// Gets or sets the UOM2.
        /// </summary>
        /// <value>The UOM2.</value>
        public string Uom2 { get; set; }

        /// <summary>
        /// Gets or sets the Quantity Per Unit Of Measurement.
        /// </summary>
        /// <value>The quantity per uom.</value>
        public double QuantityPerUom
        {
            // Defaults to 1 in the constructor, so items without a packaging conversion count one
            // for one.
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>The card code.</value>
        public string CardCode { get; set; }

        /// <summary>
        /// Gets or sets the pick list due date.
        /// </summary>
        /// <value>The pick list due date.</value>
        public DateTime? PickListDueDate { get; set; }

        /// <summary>
        /// Gets or sets the list of picking item info for cash register packing.
        /// </summary>
        /// <value>The list of picking item info for cash register packing.</value>
        public List<PickingItemInfo> ListOfpickingItemInfoForCashRegisterPacking { get; set; }

        /// <summary>
        /// Gets or sets the key that groups the lines sharing one per-LU packing quota; empty when
        /// the line is packed whole on every LU.
        /// </summary>
        public string PackingItemKey { get; set; }

        /// <summary>
        /// Gets or sets the quantity of the PackingItemKey group that goes on one LU.
        /// </summary>
        public double LuidPackingQuantity { get; set; }

        /// <summary>
        /// Gets or sets the quantity of this line still to pack over the LUs.
        /// </summary>
        public double RemainingQuantityToPack { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PackingItemInfo" /> class.
        /// </summary>
        public PackingItemInfo()
        {
            //set the default value of quantity per uom
            m_quantityPerUom = 1;
        }
        #endregion

        #region Private member variables

        /// <summary>
        /// Several properties use auto-properties instead of these fields. Both styles are
        /// serialized because the class is Serializable.
        /// </summary>
        private string m_itemCode;
        private DateTime? m_bestBeforeDate;        
        private string m_batchNumber;
        private double m_quantity;        
        private string m_locationCode;
        private string m_qualityStatusCode;
        private int? m_logisticUnitIdentKey;
        private int? m_pickListLineID;
        private int m_pickListDocEntry;
        private string m_itemDescription;
        private int m_moveDocEntry;
        private int m_moveLineNum;
        private string m_uom;
        private double m_quantityPerUom;
        private int? m_itemTransactionalInfoKey;

        #endregion
    }
}
