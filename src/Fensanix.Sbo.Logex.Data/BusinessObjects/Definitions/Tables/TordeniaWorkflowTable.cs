/*
 * Describes TORDENIA_WOFL, the workflow header table. Each row holds a workflow's name, execution
 * type and object type, plus three optional text fields. TableDefXml carries the types, lengths,
 * nullability and the ObjType default, inheriting the TordeniaDataInternalKeyColumnsV1 columns.
 * Unlike the two child definitions, it keeps InternalKey as inherited and declares no foreign key.
 * The nested classes under Columns repeat each column's NAME, DESCR and LENGTH so code can refer
 * to columns by constant, and InheritedType names the same V1 base as Columns.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaWorkflow.table.xml"
    // Column descriptions come from the V1 internal key columns. TORDENIA_WFSC and TORDENIA_WFWW extend this
    // table by key.
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
#line hidden
    public class TordeniaWorkflowTable
    {
#line 1 "TordeniaWorkflow.table.xml"
        /// <summary>
        /// Parent table for both workflow kinds. Rows here must exist before the matching TORDENIA_WFSC
        /// or TORDENIA_WFWW row can be inserted.
        /// </summary>
        public const string NAME = "TORDENIA_WOFL";
#line hidden

#line 1 "TordeniaWorkflow.table.xml"
        public const string DESCR = "Internal table - Workflows";
#line hidden

#line 1 "TordeniaWorkflow.table.xml"
        /// <summary>
        /// Name, Type and ObjType are not nullable. ObjType defaults to TORDENIA_WOFL, which is neither
        /// of the two kinds listed in its description.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WOFL\" objectName=\"TordeniaWorkflow\" descr=\"Internal table - Wor" +
            "kflows\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=\"Name\" ty" +
            "pe=\"NVARCHAR\" length=\"100\" propertyName=\"Name\" descr=\"The unique name of the workflo" +
            "w\" /><columnDef name=\"Type\" type=\"NVARCHAR\" length=\"254\" propertyName=\"Type\" des" +
            "cr=\"The execution type of the workflow. MAIN_FLOW - Main flow, SUB_FLOW - Sub flow\" />" +
            "<columnDef name=\"ObjType\" type=\"NVARCHAR\" length=\"20\" default=\"TORDENIA_WOFL\" propertyN" +
            "ame=\"ObjType\" descr=\"The type of the workflow. TORDENIA_WFWW - Windows workflow, TORDENIA_WFS" +
            "C - Scripting flow\" /><columnDef name=\"Objective\" type=\"NVARCHAR\" length=\"254\" null" +
            "able=\"true\" propertyName=\"Objective\" descr=\"The objective of the workflow.\" /><colum" +
            "nDef name=\"ProcessType\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=" +
            "\"ProcessType\" descr=\"The process type of the workflow.\" /><columnDef name=\"Details" +
            "\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"Details\" descr=\"The " +
            "details of the workflow.\" /></TableDefXml>";
#line hidden

#line 1 "TordeniaWorkflow.table.xml"
        /// <summary>
        /// Matches the inherits element and the base of Columns. The two child tables use the same
        /// V1 base, so all three share one InternalKey definition.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table);
#line hidden

#region Columns

#line 11 "TordeniaWorkflow.table.xml"
        /// <summary>
        /// Derives from the V1 base Columns without hiding InternalKey, so the inherited key entry
        /// is used as it stands.
        /// </summary>
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table.Columns
#line hidden
        {
#line 1 "TordeniaWorkflow.table.xml"
            public Columns()
#line hidden
            {
            }
#line 14 "TordeniaWorkflow.table.xml"
            /// <summary>
            /// Name is required and at most 100 characters. Its description calls it unique, but
            /// TableDefXml declares no index for it.
            /// </summary>
            public class Name
#line hidden
            {
#line 14 "TordeniaWorkflow.table.xml"
                public const string NAME = "Name";
#line hidden

#line 14 "TordeniaWorkflow.table.xml"
                public const string DESCR = "The unique name of the workflow";
#line hidden

                public const int LENGTH = 100;
            }
#line 15 "TordeniaWorkflow.table.xml"
            /// <summary>
            /// Type is required and holds up to 254 characters. Its description lists MAIN_FLOW and
            /// SUB_FLOW, but nothing in this definition restricts the column to those two values.
            /// </summary>
            public class Type
#line hidden
            {
#line 15 "TordeniaWorkflow.table.xml"
                public const string NAME = "Type";
#line hidden

#line 15 "TordeniaWorkflow.table.xml"
                public const string DESCR = "The execution type of the workflow. MAIN_FLOW - Main flow, SUB_FLOW - Sub flow";
#line hidden

                public const int LENGTH = 254;
            }
#line 16 "TordeniaWorkflow.table.xml"
            public class ObjType
#line hidden
            {
#line 16 "TordeniaWorkflow.table.xml"
                public const string NAME = "ObjType";
#line hidden

#line 16 "TordeniaWorkflow.table.xml"
                /// <summary>
                /// Names the child table that holds the workflow body, either TORDENIA_WFWW or TORDENIA_WFSC.
                /// It is limited to 20 characters.
                /// </summary>
                public const string DESCR = "The type of the workflow. TORDENIA_WFWW - Windows workflow, TORDENIA_WFSC - Scripting flow";
#line hidden

                /// <summary>
                /// Matches length 20 in TableDefXml. TORDENIA_WFWW, TORDENIA_WFSC and TORDENIA_WOFL
                /// are 13 characters each, so all three fit.
                /// </summary>
                public const int LENGTH = 20;

#line 16 "TordeniaWorkflow.table.xml"
                /// <summary>
                /// Mirrors the default attribute of ObjType in TableDefXml. Changing one without
                /// the other leaves the constant and the schema disagreeing.
                /// </summary>
                public const string DEFAULT_VALUE = "TORDENIA_WOFL";
#line hidden
            }
#line 17 "TordeniaWorkflow.table.xml"
            /// <summary>
            /// Objective, ProcessType and Details are nullable text fields of up to 254 characters
            /// each. A 255-character value does not fit.
            /// </summary>
            public class Objective
#line hidden
            {
#line 17 "TordeniaWorkflow.table.xml"
                public const string NAME = "Objective";
#line hidden

#line 17 "TordeniaWorkflow.table.xml"
                public const string DESCR = "The objective of the workflow.";
#line hidden

                public const int LENGTH = 254;
            }
#line 18 "TordeniaWorkflow.table.xml"
            public class ProcessType
#line hidden
            {
#line 18 "TordeniaWorkflow.table.xml"
                public const string NAME = "ProcessType";
#line hidden

#line 18 "TordeniaWorkflow.table.xml"
                public const string DESCR = "The process type of the workflow.";
#line hidden

                public const int LENGTH = 254;
            }
#line 19 "TordeniaWorkflow.table.xml"
            public class Details
#line hidden
            {
#line 19 "TordeniaWorkflow.table.xml"
                public const string NAME = "Details";
#line hidden

#line 19 "TordeniaWorkflow.table.xml"
                public const string DESCR = "The details of the workflow.";
#line hidden

                public const int LENGTH = 254;
            }
        }
#line 23 "TordeniaWorkflow.table.xml"
#endregion
#line hidden
    }
}
