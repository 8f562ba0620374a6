/*
 * Declares the user table @TORDENIA_CSSL, a master data table whose rows link a business partner
 * card code and a country code to a shelf life value. The table's NAME and DESCR sit at the top.
 * Under Columns, each column is a nested class that gives its field NAME, DESCR and SboFieldType.
 * The user-defined U_ columns also give a SIZE and an SboFieldSubType. The attribute ties the
 * class to SboUserTableMasterDataColumns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaShelfLifeBusinessPartnerTable
	{
		public const string NAME = "@TORDENIA_CSSL";
        public const string DESCR = "Shelf life per country and business partner.";

        public static class Columns
        {
            /// <summary>
            /// The card code holds at most 15 characters and has no subtype.
            /// </summary>
            public static class CardCode
            {
                public const string NAME = "U_CardCode";
                public const string DESCR = "Card Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 15;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Code and Name carry no SIZE or SUB_TYPE, unlike the U_ columns of this table.
            /// </summary>
            public static class Code
			{
				public const string NAME = "Code";
				public const string DESCR = "Code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// The country code is limited to 3 characters.
            /// </summary>
            public static class CountryCode
            {
                public const string NAME = "U_Country";
                public const string DESCR = "Country code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 3;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "The name of the row";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Shelf life is a Numeric field of size 11 with no subtype. The unit of the value is
            /// not fixed here.
            /// </summary>
            public static class ShelfLife
            {
                public const string NAME = "U_ShelfLf";
                public const string DESCR = "Shelf Life";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
	}
}
