using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
    public class TordeniaBusinessPartnerTablePL : TordeniaBusinessPartnerTable
    {
        public class Columns : TordeniaBusinessPartnerTable.Columns
        {
            #region Custom user defined fields

            /// <summary>
            /// A Y/N flag of one character that may not be null; it has its own name, separate from
            /// the sales order field U_TORDENIA_PL_PITL.
            /// </summary>
            public static class PrintItemLabels
            {
                public const string NAME = "U_TORDENIA_PL_PRIL";
                public const string DESCR = "Print item labels?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const bool ISNULL = false;
            }
            #endregion
        }
    }
}
