/*
 * Holds the table name TORDENIA_SOLMEREX_WAIS and the names of its seven columns as constants. The
 * class derives from nothing and its column classes hold only NAME, so code that works with the
 * table can spell table and column names from one place.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Column names of the TORDENIA_SOLMEREX_WAIS table. Only names are declared, with no type or size, so
    /// this class does not describe how the columns are created.
    /// </summary>
    public class TordeniaWAItemInterfacingStatusTableSOLMEREX
    {
        public const string NAME = "TORDENIA_SOLMEREX_WAIS";

        #region Columns class

        public class Columns
        {
            #region Action
            public static class Action
            {
                public const string NAME = "Action";
            }
            #endregion

            #region ContainerType
            public static class ContainerType
            {
                public const string NAME = "ContainerType";
            }
            #endregion

            #region DividerType
            public static class DividerType
            {
                public const string NAME = "DividerType";
            }
            #endregion

            #region ItemCode
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }
            #endregion

            #region LastTxTime
            public static class LastTxTime
            {
                public const string NAME = "LastTxTime";
            }
            #endregion

            #region TORDENIA_BTIT_Code
            /// <summary>
            /// This is the only column name here that includes the TORDENIA_ prefix; the other six
            /// are bare.
            /// </summary>
            public static class TORDENIA_BTIT_Code
            {
                public const string NAME = "TORDENIA_BTIT_Code";
            }
            #endregion

            #region WALCode
            public static class WALCode
            {
                public const string NAME = "WALCode";
            }
            #endregion
        }
        #endregion
    }
}
