/*
 * Describes TORDENIA_WFWW, the child table that stores the .NET type name of a Windows workflow.
 * TableDefXml inherits the TordeniaDataInternalKeyColumnsV1 columns, redefines InternalKey and
 * adds a foreign key to TORDENIA_WOFL. Unlike the scripting table's foreign key, this one has no
 * flags attribute. Columns derives from the V1 base Columns, redeclares InternalKey and adds
 * TypeName, while InheritedType names the same base.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaWorkflowWwf.table.xml"
    // Column descriptions come from the V1 internal key columns shared with TORDENIA_WOFL.
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
#line hidden
    public class TordeniaWorkflowWwfTable
    {
#line 1 "TordeniaWorkflowWwf.table.xml"
        /// <summary>
        /// One row per Windows workflow, keyed by the InternalKey of its TORDENIA_WOFL row.
        /// </summary>
        public const string NAME = "TORDENIA_WFWW";
#line hidden

#line 1 "TordeniaWorkflowWwf.table.xml"
        public const string DESCR = "Internal table - Windows workflows";
#line hidden

#line 1 "TordeniaWorkflowWwf.table.xml"
        /// <summary>
        /// InternalKey is not an identity here. It must match an existing TORDENIA_WOFL key to satisfy
        /// the foreign key. TypeName is required and at most 254 characters.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WFWW\" objectName=\"TordeniaWorkflowWwf\" descr=\"Internal table - Wi" +
            "ndows workflows\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnRedef name" +
            "=\"InternalKey\" identity=\"false\" /><columnDef name=\"TypeName\" type=\"NVARCHAR\" length" +
            "=\"254\" propertyName=\"TypeName\" descr=\"The .NET type of the windows workflow\" /><fore" +
            "ignKey referencedTable=\"TORDENIA_WOFL\"><column from=\"InternalKey\" to=\"InternalKey\" /></f" +
            "oreignKey></TableDefXml>";
#line hidden

#line 1 "TordeniaWorkflowWwf.table.xml"
        /// <summary>
        /// Matches the inherits element and the base of Columns, which all name the V1 internal key
        /// definition.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table);
#line hidden

#region Columns

#line 11 "TordeniaWorkflowWwf.table.xml"
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table.Columns
#line hidden
        {
#line 1 "TordeniaWorkflowWwf.table.xml"
            public Columns()
#line hidden
            {
            }
#line 12 "TordeniaWorkflowWwf.table.xml"
            /// <summary>
            /// Hides and derives from the inherited InternalKey, so its constants are unchanged.
            /// The identity difference exists only in TableDefXml.
            /// </summary>
            public new class InternalKey : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table.Columns.InternalKey
#line hidden
            {
#line 1 "TordeniaWorkflowWwf.table.xml"
                public InternalKey()
#line hidden
                {
                    
                }
            }
#line 14 "TordeniaWorkflowWwf.table.xml"
            /// <summary>
            /// No LENGTH constant is declared for TypeName, unlike the text columns of
            /// TORDENIA_WOFL, so its limit is stated only in TableDefXml.
            /// </summary>
            public class TypeName
#line hidden
            {
#line 14 "TordeniaWorkflowWwf.table.xml"
                public const string NAME = "TypeName";
#line hidden

#line 14 "TordeniaWorkflowWwf.table.xml"
                public const string DESCR = "The .NET type of the windows workflow";
#line hidden
            }
        }
#line 17 "TordeniaWorkflowWwf.table.xml"
#endregion
#line hidden
    }
}
