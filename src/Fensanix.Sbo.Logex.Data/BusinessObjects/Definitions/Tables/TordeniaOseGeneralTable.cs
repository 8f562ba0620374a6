/*
 * Describes the TORDENIA_OSEL user table of general OSE elements in two forms. TableDefXml is the
 * definition the table is built from: it inherits the V1 master-data base and adds columns,
 * foreign keys and indexes. The nested Columns classes repeat each column's database name,
 * description, length and default as constants for code to use. Because ParentCode refers back to
 * this same table, elements form a tree. Neither form is derived from the other, so a change to
 * one must be copied into the other by hand.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of elements (can be children of each other)
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseGeneralTable
    {
        /// <summary>
        /// NAME and DESCR must equal the name and descr attributes of TableDefXml.
        /// </summary>
        public const string NAME  = "TORDENIA_OSEL";
        public const string DESCR = "OSE - List of elements";

        /// <summary>
        /// ParentCode is nullable, so a row without a parent is a root of the tree. TypeCode has no
        /// nullable attribute, so every element needs a Code from TORDENIA_OSET, while the
        /// warehouse and zone links are optional. The three indexes serve looking up the children
        /// of a parent (covering Code and Name), the elements of a warehouse and the elements of a
        /// type.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSEL\" objectName=\"TordeniaOseGeneral\" descr=\"OSE - List of elements\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"ParentCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ParentCode\" descr=\"The parent code\" /><columnDef name=\"TypeCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"TypeCode\" descr=\"The type code\" /><columnDef name=\"TordeniaWhsCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"TordeniaWarehouseCode\" descr=\"The TORDENIA warehouse code\" /><columnDef name=\"TordeniaZoneCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"TordeniaZoneCode\" descr=\"The TORDENIA zone code\" /><columnDef name=\"IsStorageLocation\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsStorageLocation\" descr=\"Is storage location\" /><columnDef name=\"IsWarehouse\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsWarehouse\" descr=\"Is warehouse\" /><columnDef name=\"IsDestinationForPicking\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsDestinationForPicking\" descr=\"Is destination for picking\" /><foreignKey referencedTable=\"TORDENIA_OSEL\" flags=\"Default\"><column from=\"ParentCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSET\" flags=\"Default\"><column from=\"TypeCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSWH\" flags=\"Default\"><column from=\"TordeniaWhsCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSZO\" flags=\"Default\"><column from=\"TordeniaZoneCode\" to=\"Code\" /></foreignKey><index><column name=\"ParentCode\" /><includeColumn name=\"Code\" /><includeColumn name=\"Name\" /></index><index><column name=\"TordeniaWhsCode\" /><includeColumn name=\"Code\" /></index><index><column name=\"TypeCode\" /><includeColumn name=\"Code\" /></index></TableDefXml>";

        /// <summary>
        /// Names the base definition whose columns this table inherits; it must stay in step with
        /// the inherits element of TableDefXml.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// The new modifier hides the inherited LENGTH, so
                /// TordeniaOseGeneralTable.Columns.Code.LENGTH reads 50, matching the columnRedef.
                /// A reference written through the base Code class still reads the base value.
                /// </summary>
                public new const int LENGTH = 50;
            }

            /// <summary>
            /// Must hold the Code of another row in TORDENIA_OSEL or be null.
            /// </summary>
            public class ParentCode
            {
                public const string NAME   = "ParentCode";
                public const string DESCR  = "The parent code";
                /// <summary>
                /// Length 50 equals the widened Code length, so any element Code fits here as a
                /// parent.
                /// </summary>
                public const int    LENGTH = 50;
            }
            public class TypeCode
            {
                public const string NAME   = "TypeCode";
                public const string DESCR  = "The type code";
                public const int    LENGTH = 8;
            }
            public class TordeniaWarehouseCode
            {
                /// <summary>
                /// The class takes its name from the propertyName TordeniaWarehouseCode, but NAME
                /// is the database column name TordeniaWhsCode, which is what queries must use.
                /// </summary>
                public const string NAME   = "TordeniaWhsCode";
                public const string DESCR  = "The TORDENIA warehouse code";
                public const int    LENGTH = 50;
            }
            public class TordeniaZoneCode
            {
                public const string NAME   = "TordeniaZoneCode";
                public const string DESCR  = "The TORDENIA zone code";
                public const int    LENGTH = 50;
            }
            public class IsStorageLocation
            {
                public const string NAME         = "IsStorageLocation";
                public const string DESCR        = "Is storage location";
                public const int    LENGTH       = 1;
                /// <summary>
                /// DEFAULT_VALUE repeats the XML default. The column is not nullable, so a row
                /// saved without a value for this flag holds N, and the same holds for the two
                /// flags below.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
            public class IsWarehouse
            {
                public const string NAME         = "IsWarehouse";
                public const string DESCR        = "Is warehouse";
                public const int    LENGTH       = 1;
                public const string DEFAULT_VALUE = "N";
            }
            public class IsDestinationForPicking
            {
                public const string NAME         = "IsDestinationForPicking";
                public const string DESCR        = "Is destination for picking";
                public const int    LENGTH       = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
