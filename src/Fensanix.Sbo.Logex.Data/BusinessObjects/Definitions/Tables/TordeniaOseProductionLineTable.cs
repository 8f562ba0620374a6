/*
 * Describes the TORDENIA_OSPL production line table. TableDefXml builds it on the V1 master-data
 * base and ties the line and its input, pick-to, output and rest locations to storage locations.
 * The nested Columns classes repeat each column's database name, description, length and default
 * for code that reads or writes these rows. The flag columns hold Y or N, and
 * CurrentProductionOrderEntry records which production order, if any, is running on the line. The
 * XML and the constants are kept by hand, so a change to either must also be made in the other.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of production lines
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseProductionLineTable
    {
        /// <summary>
        /// NAME and DESCR repeat the name and descr attributes of TableDefXml.
        /// </summary>
        public const string NAME = "TORDENIA_OSPL";
        public const string DESCR = "OSE - List of production lines";

        /// <summary>
        /// Code, and each of the input, pick-to, output and rest location codes, must exist in
        /// TORDENIA_OSSL, so the line and all its locations are storage locations.
        /// ParentProductionLineCode references this same table. All location columns are nullable;
        /// per the pick-to description, an empty pick-to location falls back to the input location.
        /// Type is required and defaults to "WMS".
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSPL\" objectName=\"TordeniaOseProductionLine\" descr=\"OSE - List of production lines\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"PickToLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"PickToLocationCode\" descr=\"The location where the picked ingredients are stored. If location is empty, the input location is taken. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"InputLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"InputLocationCode\" descr=\"The location where the ingredients are stored before they are moved to the production line. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"OutputLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"OutputLocationCode\" descr=\"The location where the items that are produced are stored. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"RestLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"RestLocationCode\" descr=\"The location where the ingredients are stored that are not used. The ingredients are placed there when production is stopped or put on hold. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"ParentProductionLineCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ParentProductionLineCode\" descr=\"Is not used.\" /><columnDef name=\"ProductionManagerType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"ProductionManagerType\" descr=\"The type of production manager to use\" /><columnDef name=\"CurrentProductionOrderEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"CurrentProductionOrderEntry\" descr=\"The production order doc entry that is currently active on the production line. If this is NULL no production order is active on this production line.\" /><columnDef name=\"OnlyOneStartedProductionOrderAllowed\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"OnlyOneStartedProductionOrderAllowed\" descr=\"Only allow one started production order on the line?\" /><columnDef name=\"ConsumeAllMaterialWhenClosing\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"ConsumeAllMaterialWhenClosing\" descr=\"Consume All Material on Production Line When Closing Production Order\" /><columnDef name=\"LockPickedItemsForPickTo\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"LockPickedItemsForPickTo\" descr=\"Create locking for picked items picked to the 'Pick to' location'.\" /><columnDef name=\"Type\" type=\"NVARCHAR\" length=\"50\" default=\"WMS\" propertyName=\"Type\" descr=\"The type of the production line\" /><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"InputLocationCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"PickToLocationCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"OutputLocationCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"RestLocationCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSPL\" flags=\"Default\"><column from=\"ParentProductionLineCode\" to=\"Code\" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Here Type resolves to System.Type, because the nested Columns.Type class is only in
        /// scope inside Columns.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// Derives from the base Columns class, so nested classes inherited from it are reachable
        /// through TordeniaOseProductionLineTable.Columns next to the ones declared here.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// The new modifier hides the inherited LENGTH, so Columns.Code.LENGTH read through
                /// this class is 50, as in the columnRedef. Read through the base Code class, it
                /// stays the base value.
                /// </summary>
                public new const int LENGTH = 50;
            }

            public class PickToLocationCode
            {
                public const string NAME                         = "PickToLocationCode";
                public const string DESCR                        = "The location where the picked ingredients are stored. If location is empty, the input location is taken. Reference to TORDENIA_OSSL.Code";
                /// <summary>
                /// Length 50 matches the other location columns and this table's widened Code.
                /// </summary>
                public const int    LENGTH                       = 50;
            }
            public class InputLocationCode
            {
                public const string NAME                         = "InputLocationCode";
                public const string DESCR                        = "The location where the ingredients are stored before they are moved to the production line. Reference to TORDENIA_OSSL.Code";
                /// <summary>
                /// InputLocationCode is also the fallback for an empty PickToLocationCode, so when
                /// both are null this row gives no location for picked ingredients.
                /// </summary>
                public const int    LENGTH                       = 50;
            }
            public class OutputLocationCode
            {
                public const string NAME                         = "OutputLocationCode";
                public const string DESCR                        = "The location where the items that are produced are stored. Reference to TORDENIA_OSSL.Code";
                public const int    LENGTH                       = 50;
            }
            public class RestLocationCode
            {
                public const string NAME                         = "RestLocationCode";
                public const string DESCR                        = "The location where the ingredients are stored that are not used. The ingredients are placed there when production is stopped or put on hold. Reference to TORDENIA_OSSL.Code";
                public const int    LENGTH                       = 50;
            }
            /// <summary>
            /// Still carries a foreign key to TORDENIA_OSPL, so any value written here must be an
            /// existing production line Code.
            /// </summary>
            public class ParentProductionLineCode
            {
                public const string NAME                         = "ParentProductionLineCode";
                public const string DESCR                        = "Is not used.";
                public const int    LENGTH                       = 50;
            }
            public class ProductionManagerType
            {
                public const string NAME                         = "ProductionManagerType";
                public const string DESCR                        = "The type of production manager to use";
                /// <summary>
                /// Nullable and up to 20 characters; the XML gives it no foreign key and no
                /// default, so its values are not checked against any table.
                /// </summary>
                public const int    LENGTH                       = 20;
            }
            /// <summary>
            /// An INTEGER column, so no LENGTH is declared. It is nullable, and null means the line
            /// has no active production order, so reading it needs a nullable integer.
            /// </summary>
            public class CurrentProductionOrderEntry
            {
                public const string NAME                         = "CurrentProductionOrderEntry";
                public const string DESCR                        = "The production order doc entry that is currently active on the production line. If this is NULL no production order is active on this production line.";
            }
            public class OnlyOneStartedProductionOrderAllowed
            {
                public const string NAME                         = "OnlyOneStartedProductionOrderAllowed";
                public const string DESCR                        = "Only allow one started production order on the line?";
                public const int    LENGTH                       = 1;
                /// <summary>
                /// Defaults to Y, so a new line allows only one started production order unless
                /// this is changed; the column is not nullable.
                /// </summary>
                public const string DEFAULT_VALUE                = "Y";
            }
            public class ConsumeAllMaterialWhenClosing
            {
                public const string NAME                         = "ConsumeAllMaterialWhenClosing";
                public const string DESCR                        = "Consume All Material on Production Line When Closing Production Order";
                public const int    LENGTH                       = 1;
                /// <summary>
                /// This flag and LockPickedItemsForPickTo both default to N. A new line therefore
                /// neither consumes all material on closing nor locks picked items until one of
                /// them is set to Y.
                /// </summary>
                public const string DEFAULT_VALUE                = "N";
            }
            public class LockPickedItemsForPickTo
            {
                public const string NAME                         = "LockPickedItemsForPickTo";
                public const string DESCR                        = "Create locking for picked items picked to the 'Pick to' location'.";
                /// <summary>
                /// When set to Y, items picked to the pick-to location are locked. By the fallback
                /// on PickToLocationCode, that location is the input location when pick-to is
                /// empty.
                /// </summary>
                public const int    LENGTH                       = 1;
                public const string DEFAULT_VALUE                = "N";
            }
            /// <summary>
            /// Inside Columns, an unqualified Type names this class and not System.Type, so code
            /// there that needs the system type must write System.Type.
            /// </summary>
            public class Type
            {
                public const string NAME = "Type";
                public const string DESCR = "The type of the production line";
                public const int    LENGTH                       = 50;
                /// <summary>
                /// The Type column is not nullable, so a row inserted without a value gets WMS; the
                /// length of 50 matches the XML.
                /// </summary>
                public const string DEFAULT_VALUE                = "WMS";
            }
        }
    }
}
