using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA Specific production order step list
    /// </summary>
    [SboObjectType("TORDENIA_PSLH")]
    [SboTableDefinition("TORDENIA_PSLH")]
    [SboBusinessObject(typeof(TordeniaProductionOrderStepListProvider), true)]
    public class TordeniaProductionOrderStepList : TordeniaDataInternalKey
    {
        /// <summary>
        /// Item Code of disassembled item
        /// </summary>
        private string m_parentItemCode;

        /// <summary>
        /// Document header description
        /// </summary>
        private string m_description;

        #region lines

        /// <summary>
        /// Lines of the step list
        /// </summary>
        private CollectionWithDispose<TordeniaProductionOrderStepListLine> m_lines;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public TordeniaProductionOrderStepList() : base()
        {
            // The collection is created up front so Lines is never null, even for a step list with
            // no lines.
            m_lines = new CollectionWithDispose<TordeniaProductionOrderStepListLine>();
        }

        /// <summary>
        /// Lines of the step list
        /// </summary>
        [TordeniaLines]
        public CollectionWithDispose<TordeniaProductionOrderStepListLine> Lines
        {
            get { return this.m_lines; }
        }
        #endregion

        /// <summary>
        /// Item Code of disassembled item
        /// </summary>
        [SboColumnDefinition ("ParentItemCode", CanBeNull=false)]
        public string ParentItemCode
        {
            get
            {
                return m_parentItemCode;
            }
            set
            {
                m_parentItemCode = value;
            }
        }

        /// <summary>
        /// Document header description
        /// </summary>
        [SboColumnDefinition ("Dscription", CanBeNull=false)]
        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }
    }


    /// <summary>
    /// Line for TordeniaProductionOrderStepList
    /// </summary>
    [SboTableDefinition("TORDENIA_PSLL")]
    public class TordeniaProductionOrderStepListLine : TordeniaDataLineInternalKey
    {
        public const string SequenceFieldName = "Sequence";
        public const string IsDisassemblyFieldName = "IsDisassembly";

        /// <summary>
        /// Item code of the child item
        /// </summary>
        private string m_childItemCode;

        /// <summary>
        /// Sequence of line
        /// </summary>
        private int m_sequence;

        /// <summary>
        /// Flag of disassembly
        /// </summary>
        private bool m_disassembly;
        /// <summary>
        /// Item code of the child item
        /// </summary>
        [SboColumnDefinition ("ChildItemCode", CanBeNull=false)]
        public string ChildItemCode
        {
            get
            {
                return m_childItemCode;
            }
            set
            {
                m_childItemCode = value;
            }
        }

        /// <summary>
        /// Sequence of line
        /// </summary>
        [SboColumnDefinition ("Sequence", CanBeNull=false)]
        public int Sequence
        {
            get
            {
                return m_sequence;
            }
            set
            {
                m_sequence = value;
            }
        }

        /// <summary>
        /// Flag of disassembly
        /// </summary>
        [SboColumnDefinition ("IsDisassembly", CanBeNull=false, SboBOColumnConverterType=typeof(SboBooleanConvertor))]
        public bool IsDisassembly
        {
            get
            {
                return m_disassembly;
            }
            set
            {
                m_disassembly = value;
            }
        }
    }
}
