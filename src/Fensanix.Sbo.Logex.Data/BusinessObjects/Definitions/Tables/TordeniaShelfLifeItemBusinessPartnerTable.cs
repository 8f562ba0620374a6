/*
 * Defines the TORDENIA_ICSL table of shelf lives in days as constants. The XML definition is built
 * at compile time from NAME and DESCR, and the nested Columns class repeats each column's name,
 * description and length. It inherits TordeniaDataInternalKeyColumnsV1, matching InheritedType and
 * the base of Columns, and adds four columns and one unique index. The XML is not marked
 * archivable. Its index lists column names as literals, so every Columns constant must be kept
 * equal to the XML by hand.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Definition of shelf life in days for a specific item, country and business partner
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaShelfLifeItemBusinessPartnerTable
    {
        public const string NAME = "TORDENIA_ICSL";
        public const string DESCR = "Definition of shelf life in days for a specific item, country and business partner";

        /// <summary>
        /// The unique index covers ItemCode, CardCode and CountryCode together, so one item may
        /// have several rows only when their business partner or country differs. CardCode and
        /// CountryCode are nullable, while ItemCode and ShelfLife carry no nullable attribute. No
        /// foreignKey elements appear; the OITM, OCRY and OCRD references live only in the descr
        /// texts.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""" + NAME + @""" objectName=""TordeniaShelfLifeItemBusinessPartner"" descr=""" + DESCR + @""">
    <inherits>TordeniaDataInternalKeyColumnsV1</inherits>
     <columnDef
        name=""ItemCode""
        type=""NVARCHAR""
        length=""50""
        propertyName=""ItemCode""
        descr=""Item code. Reference to OITM.ItemCode""
    />
    <columnDef
        name=""CountryCode""
        type=""NVARCHAR""
        length=""3""
        nullable=""true""
        propertyName=""CountryCode""
        descr=""Country code. Reference to OCRY.Code""
    />
    <columnDef
        name=""CardCode""
        propertyName=""CardCode""
        nullable=""true""
        type=""NVARCHAR""
        length=""15""
        descr=""Business partner code. Reference to OCRD.CardCode""
    />
    <columnDef
        name=""ShelfLife""
        propertyName=""ShelfLife""
        type=""INTEGER""
        descr=""Shelf life in days""
    />
    <index unique=""true"" > 
        <column name=""ItemCode"" />
        <column name=""CardCode"" />
        <column name=""CountryCode"" />
    </index >
</TableDefXml>";
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            public class CountryCode
            {
                public const string NAME = "CountryCode";
                public const string DESCR = "Country code. Reference to OCRY.Code";
                public const int LENGTH = 3;
            }

            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "Business partner code. Reference to OCRD.CardCode";
                public const int LENGTH = 15;
            }

            /// <summary>
            /// There is no LENGTH constant, as ShelfLife is an INTEGER column whose columnDef gives
            /// no length.
            /// </summary>
            public class ShelfLife
            {
                public const string NAME = "ShelfLife";
                public const string DESCR = "Shelf life in days";
            }
        }
    }
}
