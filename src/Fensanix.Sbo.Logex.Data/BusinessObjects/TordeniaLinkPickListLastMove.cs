namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;
    
    /// <summary>
    /// Class for Link Picklist Last Move record.
    /// </summary>
    [Serializable()]
    [SboObjectType("TORDENIA_LPLM")]
    [SboTableDefinition("TORDENIA_LPLM")]
    [SboBusinessObject(typeof(TordeniaLinkPickListLastMoveProvider), true)]
    public class TordeniaLinkPickListLastMove : TordeniaDataInternalKey
    {
        /// <summary>
        /// A pick list line may link to several moves; each row records one move line and the
        /// quantity it carried.
        /// </summary>
        private int m_pickListDocEntry;
        /// <summary>
        /// The property is named PickLineLineNum while the column is "PickListLineNum"; queries by
        /// column must use the column name.
        /// </summary>
        private int? m_pickListLineNum;
        private int m_moveDocEntry;
        private int m_moveLineNum;
        /// <summary>
        /// Required quantity in the base unit; QuantityUom2 is optional and null when no second
        /// unit applies.
        /// </summary>
        private double m_quantity;

        /// <summary>
        /// Doc entry of the pick list.
        /// </summary>
        [SboColumnDefinition("PickListDocEntry", CanBeNull = false)]
        public int PickListDocEntry
        {
            get { return m_pickListDocEntry; }
            set { m_pickListDocEntry = value; }
        }

        /// <summary>
        /// Line number of the pick list.
        /// </summary>
        [SboColumnDefinition("PickListLineNum", CanBeNull = true)]
        public int? PickLineLineNum
        {
            get { return m_pickListLineNum; }
            set { m_pickListLineNum = value; }
        }

        /// <summary>
        /// Doc entry of the stock transfer/goods departure.
        /// </summary>
        [SboColumnDefinition("MoveDocEntry", CanBeNull = false)]
        public int MoveDocEntry
        {
            get { return m_moveDocEntry; }
            set { m_moveDocEntry = value; }
        }

        /// <summary>
        /// Line number of the stock transfer/goods departure.
        /// </summary>
        [SboColumnDefinition("MoveLineNum", CanBeNull = false)]
        public int MoveLineNum
        {
            get { return m_moveLineNum; }
            set { m_moveLineNum = value; }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Quantity in UoM2.
        /// </summary>
        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Column names of TORDENIA_LPLM, for reading query results by name.
        /// </summary>
        public static class Fields
        {
            public const string PickListDocEntry = "PickListDocEntry";
        }
    }
}
