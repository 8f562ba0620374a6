/*
 * Holds, as constants, the name of one database view and its eleven columns, each read through
 * Columns.X. Most columns also carry a DESCR text that names the table and key the value refers
 * to, and some carry a LENGTH. Read together, NAME, DESCR and LENGTH give a column's identifier,
 * its meaning and its size.
 */
namespace Fensanix.Sbo.Logex.Cydetix.ViewObjects.Definitions.Views
{
    public class TordeniaRemoveFromDynamicLocViewDefinitionFF
    {
        public const string NAME = "TORDENIA_REMOVE_FROM_DYNAMIC_LOC_FF";
        public TordeniaRemoveFromDynamicLocViewDefinitionFF() { }
        /// <summary>
        /// DESCR appears on the first nine columns, and LENGTH only on ItemCode, StorLocCode,
        /// SerialNum, SSCC and QualityStatusCode; the two warehouse columns carry only NAME.
        /// </summary>
        public static class Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }
            public class StorLocCode
            {
                public const string NAME = "StorLocCode";
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            public class SerialNum
            {
                public const string NAME = "SerialNum";
                public const string DESCR = "Serial number";
                public const int LENGTH = 17;
            }
            public class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
                public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
            }
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity of items measured in Uom";
            }
            public class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "SSCC for the LUID where this inventory item is on";
                /// <summary>
                /// Eighteen matches the fixed digit count of a GS1 Serial Shipping Container Code.
                /// </summary>
                public const int LENGTH = 18;
            }
            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            public class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
                /// <summary>
                /// Holds the same stock as Quantity, counted in the second unit of measure, so one
                /// row gives its amount in two units.
                /// </summary>
                public const string DESCR = "Quantity of items measured in Uom2";
            }
            public class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
                public const string DESCR = "Item transactional information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }
            public static class TordeniaWhsName
            {
                public const string NAME = "TordeniaWhsName";
            }
        }
    }
}
