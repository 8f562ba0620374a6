namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using System.Collections.Generic;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_WAVE.
    /// <br /><br />
    /// Table description : List of waves of picklists
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaWaveTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_WAVE";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "List of waves of picklists";

        /// <summary>The archive name of the table.</summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_WAVE";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WAVE\" objectName=\"TordeniaWave\" descr=\"List of waves of picklists\" archivable=\"true\">" +
                                            "<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
                                            "<columnDef name=\"ObjType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"ObjType\" descr=\"The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)\" />" +
                                            "<columnDef name=\"DocStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"DocStatus\" descr=\"The document status. O - Open, C - Closed\" />" +
                                            "<columnDef name=\"Description\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"Description\" descr=\"The description of the wave\" />" +
                                            "<columnDef name=\"Priority\" type=\"INTEGER\" default=\"200\" propertyName=\"Priority\" descr=\"The priority of the wave. 100 - High, 200 - Normal, 300 - Low\" />" +
                                            "<columnDef name=\"DueDate\" type=\"TIMESTAMP\" propertyName=\"DueDate\" descr=\"The due date.\" />" +
                                            "<columnDef name=\"LockedBy\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LockedBy\" descr=\"The operator who is working on the picklist. Reference to OUSR.INTERNAL_K\" />" +
                                            "<columnDef name=\"SameDelivery\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"SameDelivery\" descr=\"Y - All picklists assigned to this wave are for the same delivery. N - The picklists assigned to this wave are different deliveries.\" />" +
                                            "<columnDef name=\"ItemLabelsPrinted\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"ItemLabelsPrinted\" descr=\"Y - Item labels are printed. N - Item labels are not printed.\" />" +
                                            "<columnDef name=\"PickLists\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"PickLists\" descr=\"A list with all the picklists assigned to this wave. This is only used as information field to show on the screen.\" />" +
                                          "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>Definition of column Obj type.</summary>
            public class ObjType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ObjType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Doc status.</summary>
            public class DocStatus
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "DocStatus";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The document status. O - Open, C - Closed";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>Definition of column Description.</summary>
            public class Description
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Description";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The description of the wave";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 254;
            }

            /// <summary>Definition of column Priority.</summary>
            public class Priority
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Priority";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The priority of the wave. 100 - High, 200 - Normal, 300 - Low";

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "200";
            }

            /// <summary>Definition of column Due date.</summary>
            public class DueDate
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "DueDate";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The due date.";
            }

            /// <summary>Definition of column Locked by.</summary>
            public class LockedBy
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LockedBy";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The operator who is working on the picklist. Reference to OUSR.INTERNAL_K";
            }

            /// <summary>Definition of column Same delivery.</summary>
            public class SameDelivery
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "SameDelivery";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Y - All picklists assigned to this wave are for the same delivery. N - The picklists assigned to this wave are different deliveries.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>Definition of column Item labels printed.</summary>
            public class ItemLabelsPrinted
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ItemLabelsPrinted";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Y - Item labels are printed. N - Item labels are not printed.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>Definition of column Pick lists.</summary>
            public class PickLists
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "PickLists";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "A list with all the picklists assigned to this wave. This is only used as information field to show on the screen.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 254;
            }
        }
    }
}
