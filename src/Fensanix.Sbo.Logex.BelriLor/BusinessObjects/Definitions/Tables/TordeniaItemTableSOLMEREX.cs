/*
 * Extends the item table definition with a rotation field and a parcel-shipping field, both
 * one-character alpha fields with defaults, plus the name of a U_GENCOD column. The new Columns
 * derives from and hides the base Columns, so inherited column constants stay reachable.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    public class TordeniaItemTableSOLMEREX : TordeniaItemTable
    {
        #region Columns class

        public new class Columns : TordeniaItemTable.Columns
        {
            #region Rotation Code

            public class RotabilityCode
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_ROTC";
                public const string DESCR = "Rotation";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// Rows with no value given get 'B', and SIZE 1 allows only that single character.
                /// </summary>
                public const string DEFAULT_VALUE = "B";
            }

            #endregion

            #region Code GEN

            public class GenCod
            {
                public const string NAME = "U_GENCOD";
            }

            #endregion

            #region Allowed On Parcel

            public static class AllowedOnParcel
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_AOPA";
                public const string DESCR = "Expédition en colis";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// Default 'N' applies to rows where no value is given.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            #endregion
        }

        #endregion
    }
}
