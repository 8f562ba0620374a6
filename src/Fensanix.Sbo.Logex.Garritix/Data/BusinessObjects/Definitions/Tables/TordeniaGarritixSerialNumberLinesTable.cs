/*
 * Gives the @SERIALNOLINES table name and its column names as constants, read as Columns.X.NAME.
 * The upper-case GARRITIX namespace is distinct in C# from Garritix, so callers need their own
 * using directive.
 */
namespace Fensanix.Sbo.Logex.GARRITIX.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixSerialNumberLinesTable
    {
        /// <summary>
        /// TordeniaGarritixSerialNumberUDO repeats this string as ChildTable, so the two must
        /// change together.
        /// </summary>
        public const string NAME = "@SERIALNOLINES";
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

            public class U_SrcLine
            {
                public const string NAME = "U_SrcLine";
            }

            public class U_ItemCode
            {
                public const string NAME = "U_ItemCode";
            }

            public class U_Quantity
            {
                public const string NAME = "U_Quantity";
            }

            public class U_SerNo
            {
                public const string NAME = "U_SerNo";
            }
        }
        #endregion
    }
}
