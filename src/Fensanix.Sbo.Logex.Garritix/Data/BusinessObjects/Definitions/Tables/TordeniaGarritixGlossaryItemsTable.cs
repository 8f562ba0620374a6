/*
 * Describes the table that links items to glossaries, built the same way as the business-partner
 * link table: the XML inherits the V2 internal-key columns, adds ItemCode and GlossaryCode, sets a
 * foreign key from GlossaryCode to TORDENIA_W_GLOS.Code and indexes ItemCode.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaGarritixGlossaryItemsTable
    {
        public const string NAME = "TORDENIA_W_GLIT";

        public const string DESCR = "Items linked to a glossary";

        /// <summary>
        /// The lengths in this XML, 20 for ItemCode and 30 for GlossaryCode, are repeated as LENGTH
        /// constants in Columns and must be changed in both places.
        /// </summary>
        public const string TableDefXml =
            "<TableDefXml name=\"TORDENIA_W_GLIT\" objectName=\"TordeniaGarritixGlossaryItems\" descr=\"Items linked to a glossary\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"20\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" /><columnDef name=\"GlossaryCode\" type=\"NVARCHAR\" length=\"30\" propertyName=\"GlossaryCode\" descr=\"Reference to TORDENIA_W_GLOS.Code\" /><foreignKey referencedTable=\"TORDENIA_W_GLOS\" flags=\"Default\"><column from=\"GlossaryCode\" to=\"Code\" /></foreignKey><index><column name=\"ItemCode\" /></index></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public new class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";

                public const string DESCR = "Reference to OITM.ItemCode";

                public const int LENGTH = 20;
            }

            /// <summary>
            /// Same length as the glossary Code column, 30, as the foreign key needs.
            /// </summary>
            public class GlossaryCode
            {
                public const string NAME = "GlossaryCode";

                public const string DESCR = "Reference to TORDENIA_W_GLOS.Code";

                public const int LENGTH = 30;
            }
        }
    }
}
