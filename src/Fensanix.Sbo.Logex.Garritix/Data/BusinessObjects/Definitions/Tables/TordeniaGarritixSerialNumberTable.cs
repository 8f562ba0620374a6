/*
 * Names the @SERIALNO table and three of its columns as constants under the upper-case GARRITIX
 * namespace.
 */
namespace Fensanix.Sbo.Logex.GARRITIX.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixSerialNumberTable
    {
        /// <summary>
        /// Also repeated as HeaderTable in TordeniaGarritixSerialNumberUDO, so keep the two strings
        /// equal.
        /// </summary>
        public const string NAME = "@SERIALNO";
        #region Columns
        public class Columns
        {
            public class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public class U_SrcNum
            {
                public const string NAME = "U_SrcNum";
            }

            public class U_SrcType
            {
                public const string NAME = "U_SrcType";
            }
        }
        #endregion
    }
}
