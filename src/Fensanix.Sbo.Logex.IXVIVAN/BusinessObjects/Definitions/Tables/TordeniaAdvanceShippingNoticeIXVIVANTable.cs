using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;


namespace Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Extends the base notice table with the two IXVIVAN columns; the nested Columns class hides
    /// the base one with new, so both base and added column names resolve through it.
    /// </summary>
    public class TordeniaAdvanceShippingNoticeIXVIVANTable : TordeniaAdvanceShippingNoticeTable
    {
        #region Columns
        /// <summary>
        /// Contains definition of columns specific for the table TordeniaAdvanceShippingNoticeTable.
        /// </summary>
        public new class Columns : TordeniaAdvanceShippingNoticeTable.Columns
        {
            /// <summary>
            /// Definition of IXVIVAN received quantity column.
            /// </summary>
            public static class IXVIVAN_receivedQuantity
            {
                /// <summary>
                /// Name identifier.
                /// </summary>
                public const string NAME = "IXVIVAN_ReceivedQty";
                /// <summary>
                /// Description name identifier.
                /// </summary>
                public const string DESCR = "IXVIVAN received qunatity";
            }
            /// <summary>
            /// Definition of IXVIVAN unit price column.
            /// </summary>
            public static class IXVIVAN_unitPrice
            {
                /// <summary>
                /// Name identifier.
                /// </summary>
                public const string NAME = "IXVIVAN_UnitPrice";
                /// <summary>
                /// Description name identifier.
                /// </summary>
                public const string DESCR = "IXVIVAN unit price";
            }


        }
        #endregion
    }
}
