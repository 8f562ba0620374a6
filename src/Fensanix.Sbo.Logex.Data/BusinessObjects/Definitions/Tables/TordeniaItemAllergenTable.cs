/*
 * Describes the TORDENIA_ITAL table, which links an item code to an allergen code and flags
 * whether the item can contain that allergen. Its key columns come from
 * TordeniaDataInternalKeyColumnsV2, which is named in three places: the inherits element,
 * InheritedType, and the base of Columns. Inherited column constants are therefore reachable
 * through this Columns class as well.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaItemAllergenTable
    {
        public const string NAME = "TORDENIA_ITAL";

        public const string DESCR = "Allergens linked to an item";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// The index on ItemCode serves lookups of the allergens for one item. It does not make
        /// ItemCode unique, so one item can have many rows, one per allergen code.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_ITAL"" objectName=""TordeniaItemAllergen"" descr=""Allergens linked to an item"">" +
    @"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
    @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Reference to OITM.ItemCode"" />" +
    @"<columnDef name=""AllergenCode"" type=""NVARCHAR"" length=""50"" propertyName=""AllergenCode"" descr=""Reference to @TORDENIA_ALLE.Code"" />" +
    @"<columnDef name=""CanContainAllergen"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanContainAllergen"" descr=""Can contain allergen?"" />" +
	@"<index>" +
		@"<column name=""ItemCode"" />" +
	@"</index>" +
@"</TableDefXml>";

        public new class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";

                public const string DESCR = "Reference to OITM.ItemCode";

                public const int LENGTH = 50;
            }

            public class AllergenCode
            {
                public const string NAME = "AllergenCode";

                public const string DESCR = "Reference to @TORDENIA_ALLE.Code";

                public const int LENGTH = 50;
            }

            public class CanContainAllergen
            {
                public const string NAME = "CanContainAllergen";

                public const string DESCR = "Can contain allergen?";

                public const int LENGTH = 1;

                /// <summary>
                /// Mirrors default="N" in TableDefXml, so a row inserted without CanContainAllergen
                /// reads as N.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
