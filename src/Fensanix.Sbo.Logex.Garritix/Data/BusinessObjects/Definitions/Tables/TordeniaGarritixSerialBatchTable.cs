/*
 * Holds the @SERBAT table name and its column names as compile-time constants, one nested class
 * per column with a single NAME string, so queries can use
 * TordeniaGarritixSerialBatchTable.Columns.U_BatchNo.NAME instead of repeating a literal.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixSerialBatchTable
    {
        public const string NAME = "@SERBAT";
        #region Columns
        public class Columns
        {
            public class U_ShipNo
            {
                public const string NAME = "U_ShipNo";
            }

            public class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public class U_LineId
            {
                public const string NAME = "U_LineId";
            }

            public class U_SerialNo
            {
                public const string NAME = "U_SerialNo";
            }

            public class U_BatchNo
            {
                public const string NAME = "U_BatchNo";
            }
        }
        #endregion
    }
}
