/*
 * Groups the input and output lines of a production order step. The constructor creates both
 * collections empty, so callers can add lines straight away, though the setters can replace either
 * collection, even with null.
 */
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ProductionOrderStepListInputAndOutput
    {
        private Collection<ProductionOrderStepListInput> m_productionOrderStepListInputList;

        public Collection<ProductionOrderStepListInput> InputList
        {
            get { return m_productionOrderStepListInputList; }
            set { m_productionOrderStepListInputList = value; }
        }

        private Collection<ProductionOrderStepListOutput> m_productionOrderStepListOutputList;

        public Collection<ProductionOrderStepListOutput> OutputList
        {
            get { return m_productionOrderStepListOutputList; }
            set { m_productionOrderStepListOutputList = value; }
        }

        /// <summary>
        /// Creating both lists here means InputList and OutputList aren't null on a new instance.
        /// </summary>
        public ProductionOrderStepListInputAndOutput()
        {
            m_productionOrderStepListInputList = new Collection<ProductionOrderStepListInput>();
            m_productionOrderStepListOutputList = new Collection<ProductionOrderStepListOutput>();
        }
    }
}
