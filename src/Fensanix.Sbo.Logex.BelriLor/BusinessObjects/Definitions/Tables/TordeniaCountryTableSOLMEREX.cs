/*
 * Adds one column definition to the country table: an alpha code of up to three characters stored
 * in U_TORDENIA_EXAPAQ_CODE. Columns derives from and hides the base Columns, so base column
 * constants stay reachable through it.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    public class TordeniaCountryTableSOLMEREX : SboCountryTable
    {
        #region Columns

        public new class Columns : SboCountryTable.Columns
        {
            #region Code Pays EXAPAQ
            public static class ExapaqCountryCode
            {
                public const string NAME = "U_TORDENIA_EXAPAQ_CODE";
                public const string DESCR = "Exapaq Code Pays";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// SIZE 3 fits a code such as 'BEL' but not a four-character 'BELG'.
                /// </summary>
                public const int SIZE = 3;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

            }
            #endregion
        }

        #endregion
    }
}
