/*
 * Describes TORDENIA_WFSC, the table that holds a scripting workflow's source, its compiled binary
 * and a default script. The layout comes from TableDefXml, which inherits the
 * TordeniaDataInternalKeyColumnsV1 columns, redefines InternalKey and adds a foreign key to
 * TORDENIA_WOFL. The nested classes repeat the column names and descriptions. Columns derives from
 * the V1 base Columns and redeclares InternalKey alongside the columnRedef in TableDefXml, while
 * InheritedType names the same V1 base.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaWorkflowScript.table.xml"
    // Points at the V1 internal key Columns, the same base used by TORDENIA_WOFL and
    // TORDENIA_WFWW.
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
#line hidden
    public class TordeniaWorkflowScriptTable
    {
#line 1 "TordeniaWorkflowScript.table.xml"
        /// <summary>
        /// One row per scripting workflow. The key is shared with TORDENIA_WOFL through the foreign key
        /// in TableDefXml.
        /// </summary>
        public const string NAME = "TORDENIA_WFSC";
#line hidden

#line 1 "TordeniaWorkflowScript.table.xml"
        public const string DESCR = "Internal table - Scripting workflows";
#line hidden

#line 1 "TordeniaWorkflowScript.table.xml"
        /// <summary>
        /// InternalKey is redefined with identity off, so the key is not generated here. It must be
        /// copied from an existing TORDENIA_WOFL row, or the foreign key rejects the insert.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WFSC\" objectName=\"TordeniaWorkflowScript\" descr=\"Internal table" +
            " - Scripting workflows\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnRed" +
            "ef name=\"InternalKey\" identity=\"false\" /><columnDef name=\"SourceCode\" type=\"VARCH" +
            "AR\" length=\"-1\" nullable=\"true\" propertyName=\"SourceCode\" descr=\"The script\" /><c" +
            "olumnDef name=\"BinaryCode\" type=\"BLOB\" length=\"-1\" nullable=\"true\" propertyName=\"" +
            "BinaryCode\" descr=\"The compiled code of the script. This is binary data.\" /><columnD" +
            "ef name=\"DefaultCode\" type=\"VARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"Defa" +
            "ultCode\" descr=\"The hook flow script\" /><foreignKey referencedTable=\"TORDENIA_WOFL\" flags" +
            "=\"Default\"><column from=\"InternalKey\" to=\"InternalKey\" /></foreignKey></TableDefX" +
            "ml>";
#line hidden

#line 1 "TordeniaWorkflowScript.table.xml"
        /// <summary>
        /// The inherits element of TableDefXml, this field and the base of Columns all name the V1
        /// internal key definition. Changing one without the others leaves them disagreeing.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table);
#line hidden

#region Columns

#line 11 "TordeniaWorkflowScript.table.xml"
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table.Columns
#line hidden
        {
#line 1 "TordeniaWorkflowScript.table.xml"
            public Columns()
#line hidden
            {
            }
#line 12 "TordeniaWorkflowScript.table.xml"
            /// <summary>
            /// The new class hides the inherited InternalKey type but derives from it, so its
            /// constants come from the base unchanged. The identity setting differs only in
            /// TableDefXml, not here.
            /// </summary>
            public new class InternalKey : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table.Columns.InternalKey
#line hidden
            {
#line 1 "TordeniaWorkflowScript.table.xml"
                public InternalKey()
#line hidden
                {
                    
                }
            }
#line 14 "TordeniaWorkflowScript.table.xml"
            /// <summary>
            /// SourceCode and DefaultCode are nullable VARCHAR columns, so a row may hold either
            /// script, both or neither.
            /// </summary>
            public class SourceCode
#line hidden
            {
#line 14 "TordeniaWorkflowScript.table.xml"
                public const string NAME = "SourceCode";
#line hidden

#line 14 "TordeniaWorkflowScript.table.xml"
                public const string DESCR = "The script";
#line hidden

                /// <summary>
                /// Mirrors length -1 from TableDefXml. A check such as value.Length &lt;= LENGTH
                /// fails for every value, even an empty one, since 0 &lt;= -1 is false, so -1 needs
                /// its own case wherever LENGTH is compared.
                /// </summary>
                public const int LENGTH = -1;
            }
#line 15 "TordeniaWorkflowScript.table.xml"
            /// <summary>
            /// BinaryCode is the only BLOB column, nullable like the two text columns. Its LENGTH
            /// of -1 mirrors the definition in the same way.
            /// </summary>
            public class BinaryCode
#line hidden
            {
#line 15 "TordeniaWorkflowScript.table.xml"
                public const string NAME = "BinaryCode";
#line hidden

#line 15 "TordeniaWorkflowScript.table.xml"
                public const string DESCR = "The compiled code of the script. This is binary data.";
#line hidden

                public const int LENGTH = -1;
            }
#line 16 "TordeniaWorkflowScript.table.xml"
            /// <summary>
            /// DefaultCode is a third text column, kept separate from SourceCode, with the same -1
            /// length.
            /// </summary>
            public class DefaultCode
#line hidden
            {
#line 16 "TordeniaWorkflowScript.table.xml"
                public const string NAME = "DefaultCode";
#line hidden

#line 16 "TordeniaWorkflowScript.table.xml"
                public const string DESCR = "The hook flow script";
#line hidden

                public const int LENGTH = -1;
            }
        }
#line 20 "TordeniaWorkflowScript.table.xml"
#endregion
#line hidden
    }
}
