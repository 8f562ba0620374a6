/*
 * Adds two user fields, a modification time and an operator name, to the production order column
 * set inherited from the base table definition.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    public class TordeniaProductionOrderGarritixTable : TordeniaProductionOrderTable
    {
        new public class Columns : TordeniaProductionOrderTable.Columns
        {
            public static class GT_ModTime
            {
                public const string NAME = "U_GT_ModTime";

                /// <summary>
                /// NAME_WITHOUT_U is NAME with its U_ prefix removed, so U_GT_ModTime becomes
                /// GT_ModTime.
                /// </summary>
                public const string NAME_WITHOUT_U = "GT_ModTime";

                public const string DESCR = "Modification time";

                /// <summary>
                /// A numeric field of size 4 with the Time subtype, unlike the alpha Operator field
                /// of size 100.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 4;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Time;
            }

            public static class Operator
            {
                public const string NAME = "U_Operator";

                public const string NAME_WITHOUT_U = "Operator";

                public const string DESCR = "Operator name";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 100;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
