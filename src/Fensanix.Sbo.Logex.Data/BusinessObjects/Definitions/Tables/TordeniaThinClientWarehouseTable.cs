namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_TCWH.
    /// <br /><br />
    /// Table description : Defines the warehouses available on a specific thin-client
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
    public class TordeniaThinClientWarehouseTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_TCWH";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "Defines the warehouses available on a specific thin-client";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_TCWH\" objectName=\"TordeniaThinClientWarehouse\" descr=\"Defines the warehouses available on a specific thin-client\">" +
                                         "<inherits>TordeniaUserTableMasterDataLine</inherits>" +
                                         "<columnRedef name=\"ParentCode\" length=\"50\" descr=\"Reference to TORDENIA_OSTC.Code\" />" +
                                         "<columnDef name=\"TordeniaWarehouseCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"TordeniaWarehouseCode\" descr=\"The TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code\" />" +
                                         "<foreignKey referencedTable=\"TORDENIA_OSTC\" flags=\"OnUpdateCascade\"><column from=\"ParentCode\" to=\"Code\" /></foreignKey>" +
                                         "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaUserTableMasterDataLineTable.Columns
        {
            /// <summary>Definition of column ParentCode.</summary>
            public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
            {
                /// <summary>The description of the column.</summary>
                public new const string DESCR = "Reference to TORDENIA_OSTC.Code";

                /// <summary>The length of the column.</summary>
                public new const int LENGTH = 50;
            }

            /// <summary>Definition of column Tordenia warehouse code.</summary>
            public class TordeniaWarehouseCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "TordeniaWarehouseCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The TORDENIA warehouse code. Reference to TORDENIA_OSWH.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }
        }
    }
}
