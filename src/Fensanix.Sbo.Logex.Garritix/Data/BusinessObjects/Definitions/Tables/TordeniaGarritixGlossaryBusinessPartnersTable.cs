/*
 * Describes the table that links business partners to glossaries: a name, a description, an XML
 * definition and matching column constants. The definition inherits the V2 internal-key columns,
 * so only CardCode and GlossaryCode are declared, with a foreign key from GlossaryCode to the
 * glossary table and an index on CardCode.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaGarritixGlossaryBusinessPartnersTable
    {
        public const string NAME = "TORDENIA_W_GLBP";

        public const string DESCR = "Business partners linked to a glossary";

        /// <summary>
        /// This XML must stay in step with the Columns class: the lengths 15 and 30, the foreign
        /// key on GlossaryCode to TORDENIA_W_GLOS.Code, and the index on CardCode.
        /// </summary>
        public const string TableDefXml =
            "<TableDefXml name=\"TORDENIA_W_GLBP\" objectName=\"TordeniaGarritixGlossaryBusinessPartners\" descr=\"Business partners linked to a glossary\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" propertyName=\"CardCode\" descr=\"Reference to OCRD.CardCode\" /><columnDef name=\"GlossaryCode\" type=\"NVARCHAR\" length=\"30\" propertyName=\"GlossaryCode\" descr=\"Reference to TORDENIA_W_GLOS.Code\" /><foreignKey referencedTable=\"TORDENIA_W_GLOS\" flags=\"Default\"><column from=\"GlossaryCode\" to=\"Code\" /></foreignKey><index><column name=\"CardCode\" /></index></TableDefXml>";
        /// <summary>
        /// Names the same type as the XML inherits element, the doc-gen attribute and the Columns
        /// base class; changing one without the others leaves them naming different key column
        /// sets.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public new class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class CardCode
            {
                public const string NAME = "CardCode";

                public const string DESCR = "Reference to OCRD.CardCode";

                public const int LENGTH = 15;
            }

            /// <summary>
            /// Length 30 equals the Code column of TORDENIA_W_GLOS, so every glossary code that the
            /// foreign key can point to fits here.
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
