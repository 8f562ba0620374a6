/*
 * One output line of a production order step: item code, quantity, disassembly flag, a type from
 * ProductionOrderStepListOutputType, a base component flag, a tolerance percentage and a start
 * condition. OutputForItemCode ties the output to an input line only through that input's item
 * code. It shares several fields with ProductionOrderStepListInput but has no ItemInfo, optional
 * flag, lined-up flag or item type.
 */
using Fensanix.Sbo.Logex.Data.DataObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ProductionOrderStepListOutput
    {
        private String m_itemCode;

        public String ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        private Double m_quantity;

        public Double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        private Boolean m_isDisassembly;

        public Boolean IsDisassembly
        {
            get { return m_isDisassembly; }
            set { m_isDisassembly = value; }
        }

        private ProductionOrderStepListOutputType m_type;

        public ProductionOrderStepListOutputType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// This Output is an output for the specified Input. Specify the corresponding Input's Item Code here.
        /// </summary>
        private String m_outputForItemCode;

        /// <summary>
        /// The match is by item code alone, so no input line number is kept.
        /// </summary>
        public String OutputForItemCode
        {
            get { return m_outputForItemCode; }
            set { m_outputForItemCode = value; }
        }

        private bool m_isBaseComponent;

        public bool IsBaseComponent
        {
            get { return m_isBaseComponent; }
            set { m_isBaseComponent = value; }
        }
		/// <summary>
		/// A plain double with no range check, 0 by default.
		/// </summary>
		public double QuantityTolerancePercentage { get; set; }

		public string OrderStartCondition { get; set; }
	}
}
