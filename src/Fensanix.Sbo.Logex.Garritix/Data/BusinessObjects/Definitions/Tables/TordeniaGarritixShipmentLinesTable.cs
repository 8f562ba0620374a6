/*
 * Lists the @SHIPMENTLINES table name and the names of its columns as string constants. Each
 * column is wrapped in a nested class with a NAME field, so callers write
 * TordeniaGarritixShipmentLinesTable.Columns.U_ItemCode.NAME instead of a literal. The values are
 * const, so C# copies them into each calling assembly at compile time, and a rename here reaches
 * other assemblies only after they are rebuilt. Nothing here checks the names against the
 * database, so a mismatch shows up only when a query runs.
 */
using System;

namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixShipmentLinesTable
    {
        public const string NAME = "@SHIPMENTLINES";
        #region Columns
        public class Columns
        {
            public class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public class LineId
            {
                public const string NAME = "LineId";
            }
            public class VisOrder
            {
                public const string NAME = "VisOrder";
            }

            /// <summary>
            /// Within Columns, the simple name Object now means this nested class rather than
            /// System.Object. Code added inside Columns must therefore use the object keyword for
            /// the base type.
            /// </summary>
            public class Object
            {
                public const string NAME = "Object";
            }

            public class LogInst
            {
                public const string NAME = "LogInst";
            }

            public class U_EccInvNo
            {
                public const string NAME = "U_EccInvNo";
            }

            public class U_EccInvLn
            {
                public const string NAME = "U_EccInvLn";
            }

            public class U_EccSoNo
            {
                public const string NAME = "U_EccSoNo";
            }

            public class U_EccSoLn
            {
                public const string NAME = "U_EccSoLn";
            }

            public class U_PoDocNum
            {
                public const string NAME = "U_PoDocNum";
            }

            public class U_PoLine
            {
                public const string NAME = "U_PoLine";
            }

            public class U_ItemCode
            {
                public const string NAME = "U_ItemCode";
            }

            public class U_PymtCode
            {
                public const string NAME = "U_PymtCode";
            }

            public class U_Currency
            {
                public const string NAME = "U_Currency";
            }

            public class U_Quantity
            {
                public const string NAME = "U_Quantity";
            }

            public class U_UnitPri
            {
                public const string NAME = "U_UnitPri";
            }

            public class U_TotalPri
            {
                public const string NAME = "U_TotalPri";
            }

            public class U_ContNo
            {
                public const string NAME = "U_ContNo";
            }

            public class U_HU
            {
                public const string NAME = "U_HU";
            }

            public class U_HUQty
            {
                public const string NAME = "U_HUQty";
            }

            public class U_InvDocN
            {
                public const string NAME = "U_InvDocN";
            }

            public class U_InvLine
            {
                public const string NAME = "U_InvLine";
            }

            public class U_HUModQty
            {
                public const string NAME = "U_HUModQty";
            }
        }
        #endregion
    }
}
