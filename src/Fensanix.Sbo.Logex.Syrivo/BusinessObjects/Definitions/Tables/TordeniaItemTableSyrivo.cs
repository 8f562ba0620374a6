namespace Fensanix.Sbo.Logex.Syrivo.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// TORDENIA item table for Syrivo
    /// </summary>
    public class TordeniaItemTableSyrivo : TordeniaItemTable
    {
        #region Class 'Columns'

        /// <summary>
        /// TORDENIA item table columns for Syrivo.
        /// </summary>
        public new class Columns : TordeniaItemTable.Columns
        {
            #region Nested class 'IsGlassContainer'

            /// <summary>
            /// TORDENIA item table is glass container column
            /// </summary>
            public static class IsGlassContainer
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_TORDENIA_K_GLASS";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Is glass container?"; 

                /// <summary>
                /// Column type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                ///  Column size
                /// </summary>
                public const int SIZE = 1;

                /// <summary>
                /// Column subtype
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion
        }

        #endregion
    }
}
