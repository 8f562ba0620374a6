/*
 * Extends the business partner table definition with extra column constants. Its Columns derives
 * from the base Columns, so the inherited column classes stay reachable through it. CountyB and
 * Email give only a NAME for referring to their columns, while TransportInformation also gives the
 * type, size and subtype of a field.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    public class TordeniaBusinessPartnerTableSOLMEREX : TordeniaBusinessPartnerTable
    {
        #region Columns class

        /// <summary>
        /// new hides the base Columns, so lookups through this table type find this class, which
        /// still inherits every base column class.
        /// </summary>
        public new class Columns : TordeniaBusinessPartnerTable.Columns
        {
            #region CountyB
            public static class CountyB
            {
                public const string NAME = "CountyB";
            }
            #endregion

            #region Email
            public static class Email
            {
                public const string NAME = "E_Mail";
            }
            #endregion

            #region TransportInformation
            public static class TransportInformation
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_TRNSP_INFO";
                public const string DESCR = "Informations Transporteurs";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 70;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

            }

            #endregion
        }
        #endregion

    }
}
