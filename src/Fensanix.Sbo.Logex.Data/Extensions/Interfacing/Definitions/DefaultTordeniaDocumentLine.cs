/*
 * Key names for a nested stock line under a document line: two batch numbers, expiry date, quality
 * status code, quantity, SSCC and storage location. Each is a nested class with a NAME and a
 * DESCR. Each NAME equals the matching constant in
 * DefaultDocumentLine.Columns.TordeniaDocumentLine; for example, both BatchNumber2 here and
 * BATCH_NUMBER2 there hold "BatchNumber2". The element name for these lines is
 * DefaultDocumentLine.Columns.TordeniaDocumentLine.NAME, not a member of this class.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class DefaultTordeniaDocumentLine
    {
        public static class Columns
        {
            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
                public const string DESCR = "Batch number";
            }
            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
                public const string DESCR = "Batch number 2";
            }
            public static class ExpiryDate
            {
                public const string NAME = "ExpiryDate";
                public const string DESCR = "Expiry date";
            }
            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status code";
            }
            public static class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity";
            }
            public static class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "SSCC";
            }
            public static class StorageLocationCode
            {
                public const string NAME = "StorageLocationCode";
                public const string DESCR = "Storage location code";
            }
        }
    }
}
