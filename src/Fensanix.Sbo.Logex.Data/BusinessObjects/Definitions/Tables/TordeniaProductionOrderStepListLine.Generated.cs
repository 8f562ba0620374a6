/*
 * Holds fixed schema data for the step list line table: its name and description, an XML
 * definition that adds three columns and a foreign key to the inherited line columns, and nested
 * classes with the name, description, length and default of each added column. The line base
 * differs from the header's internal-key base, and that base is what supplies the ParentKey column
 * the foreign key uses. LENGTH and DEFAULT_VALUE in the nested classes repeat what the XML says
 * and must keep matching it.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for the step list line table TORDENIA_PSLL. Lines link to their header through
    /// the inherited ParentKey column.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyLineTable.Columns))]
    public class TordeniaProductionOrderStepListLineTable
    {

        public TordeniaProductionOrderStepListLineTable()
        {
        }

        public const string NAME = @"TORDENIA_PSLL";
        public const string DESCR = @"Lines of the production order step list";



    
        /// <summary>
        /// The foreign key ties ParentKey to TORDENIA_PSLH.InternalKey, so a line can only point at an
        /// existing step list header. Sequence has no nullable attribute; IsDisassembly is nullable
        /// with default N.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_PSLL"" objectName=""TordeniaProductionOrderStepListLine"" descr=""Lines of the production order step list""><inherits>TordeniaDataInternalKeyLine</inherits><columnDef name=""ChildItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ChildItemCode"" descr=""The item needed by this production order step list. Reference to OITM.ItemCode"" /><columnDef name=""Sequence"" type=""INTEGER"" propertyName=""Sequence"" descr=""The sequence."" /><columnDef name=""IsDisassembly"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""IsDisassembly"" descr=""N - Assembly, Y - Disassembly"" /><foreignKey referencedTable=""TORDENIA_PSLH"" flags=""Default""><column from=""ParentKey"" to=""InternalKey"" /></foreignKey></TableDefXml>";


        /// <summary>
        /// Points at the line base table class, not the internal-key base the header uses; it
        /// matches the inherits element and the Columns base class.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyLineTable);

        public class Columns : TordeniaDataInternalKeyLineTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Nullable, with the same length of 50 as ParentItemCode on the header, so any item
            /// code the header can hold also fits here.
            /// </summary>
            public class ChildItemCode
            {
                public const string NAME = @"ChildItemCode";
                public const string DESCR = @"The item needed by this production order step list. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// Has neither a nullable attribute nor a default in the XML, so unlike the other two
            /// added columns it has no fallback value.
            /// </summary>
            public class Sequence
            {
                public const string NAME = @"Sequence";
                public const string DESCR = @"The sequence.";
            }
            /// <summary>
            /// Only N and Y carry a meaning in the description. LENGTH 1 and DEFAULT_VALUE N repeat
            /// the XML's length and default, so a row stored without a value reads as assembly.
            /// </summary>
            public class IsDisassembly
            {
                public const string NAME = @"IsDisassembly";
                public const string DESCR = @"N - Assembly, Y - Disassembly";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
        }
    }
}
