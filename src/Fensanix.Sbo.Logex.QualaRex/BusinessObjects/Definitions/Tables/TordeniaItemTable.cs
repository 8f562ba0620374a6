using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables
{
    public class TordeniaItemTable : SboItemTable
    {
        public TordeniaItemTable()
        {
        }

        public new class Columns : SboItemTable.Columns
        {
            public Columns()
                : base()
            {
            }

            public static class AskDiversion
            {
                /// <summary>
                /// Must match the column name in the TordeniaItem attribute and the name used by the
                /// diversion query, or reads and setup will target different fields.
                /// </summary>
                public const string NAME = "U_TORDENIA_RS_ASK_DIVERSION";
                public const string DESCR = "Ask diversion";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const SboFieldSubType SUBTYPE = SboFieldSubType.None;
                /// <summary>
                /// A size of one holds only the single-letter flag used by the boolean converter.
                /// </summary>
                public const int SIZE = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
