/*
 * Describes the TORDENIA_CWBV table, which records a weight variance for an item as a quantity in
 * a unit of measure. Each row can optionally be tied to batch information and carries an open or
 * closed status. The schema is written twice, once as the TableDefXml string and once as the
 * nested Columns constants that other code uses to name columns. The two are not derived from each
 * other, so they must be changed together.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains Catch weight differences by batch
    /// </summary>
    public class TordeniaCatchWeightBatchVarianceTable
    {
        #region TableDef

        public const string NAME = "TORDENIA_CWBV";
        public const string DESCR = "Catch weight differences by batch. This stores the variance in weight.";

        /// <summary>
        /// InternalKey is an identity primary key, so the database assigns it on insert. ItriKey is
        /// the only column bound by a foreignKey element. Because it is nullable, a null ItriKey is
        /// not checked, but any other value must exist in TORDENIA_ITRI.InternalKey.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_CWBV"" objectName=""TordeniaCatchWeightBatchVariance"" descr=""Catch weight differences by batch. This stores the variance in weight."">" +
    @"<columnDef name=""InternalKey"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""InternalKey"" descr=""Unique key identifying the record"" />" +
    @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Item code. Reference to OITM.ItemCode"" />" +
    @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" />" +
    @"<columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" />" +
    @"<columnDef name=""ItriKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Identifies item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" />" +
    @"<columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" />" +
    @"<foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default"">" +
        @"<column from=""ItriKey"" to=""InternalKey"" />" +
    @"</foreignKey>" +
@"</TableDefXml>";

        public class Columns
        {
            public class InternalKey
            {
                public const string NAME = "InternalKey";

                public const string DESCR = "Unique key identifying the record";
            }

            public class ItemCode
            {
                public const string NAME = "ItemCode";

                public const string DESCR = "Item code. Reference to OITM.ItemCode";

                public const int LENGTH = 50;
            }

            /// <summary>
            /// The column is DECIMAL with precision 19 and scale 6, so it holds up to 13 digits
            /// before the point and 6 after; 1234.5 is stored as 1234.500000. This class keeps only
            /// NAME and DESCR, with no size constant.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";

                public const string DESCR = "Quantity of items measured in Uom";
            }

            public class Uom
            {
                public const string NAME = "Uom";

                public const string DESCR = "Unit-of-measurement for this entry";

                public const int LENGTH = 20;
            }

            /// <summary>
            /// The class takes its name from the propertyName ItemTransactionalInfoKey, but NAME
            /// holds the actual column name ItriKey, which is what queries must use.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItriKey";

                public const string DESCR = "Identifies item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            public class DocStatus
            {
                public const string NAME = "DocStatus";

                public const string DESCR = "The document status. O - Open, C - Closed";

                public const int LENGTH = 1;

                /// <summary>
                /// Must equal default="O" in TableDefXml, since the database fills DocStatus with
                /// that value when an insert leaves it out.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }
        }

        #endregion
    }
}
