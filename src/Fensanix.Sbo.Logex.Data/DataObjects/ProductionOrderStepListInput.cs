/*
 * One input line of a production order step: the item, both as TordeniaItemInfo and as a separate
 * code, its quantity, a tolerance percentage, a start condition, an item type and the flags
 * disassembly, optional, base component and has to be lined up. InputForItemCode links the line to
 * another item by code. Every value is stored as given, with no range or consistency checks.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ProductionOrderStepListInput
    {
        private TordeniaItemInfo m_itemInfo;

        public TordeniaItemInfo ItemInfo
        {
            get { return m_itemInfo; }
            set { m_itemInfo = value; }
        }

        /// <summary>
        /// Stored apart from ItemInfo; nothing here keeps the two in agreement.
        /// </summary>
        private string m_itemCode;

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        private bool m_isDisassembly;

        public bool IsDisassembly
        {
            get { return m_isDisassembly; }
            set { m_isDisassembly = value; }
        }

        private bool m_optional;

        public bool Optional
        {
            get { return m_optional; }
            set { m_optional = value; }
        }

        /// <summary>
        /// A plain string link with no check that the named item exists in the step.
        /// </summary>
        private string m_inputForItemCode;

        public string InputForItemCode
        {
            get { return m_inputForItemCode; }
            set { m_inputForItemCode = value; }
        }

        private double m_quantity;

        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        private bool m_isBaseComponent;

        public bool IsBaseComponent
        {
          get { return m_isBaseComponent; }
          set { m_isBaseComponent = value; }
        }

        private bool m_hasToBeLinedUp;

        public bool HasToBeLinedUp
        {
          get { return m_hasToBeLinedUp; }
          set { m_hasToBeLinedUp = value; }
        }

		/// <summary>
		/// A plain double with no range check, 0 by default.
		/// </summary>
		public double QuantityTolerancePercentage { get; set; }

		public string OrderStartCondition { get; set; }

        /// <summary>
        /// 0 - Main product
        /// 1 - By product
        /// </summary>
        public int ItemType { get; set; }
    }
}
