namespace Fensanix.Sbo.Logex.Syrivo.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// The TORDENIA sales delivery table with columns.
    /// </summary>
    public static class TordeniaSalesDeliveryTable
    {
        #region Class 'Columns'

        /// <summary>
        /// The TORDENIA sales delivery table columns
        /// </summary>
        public static class Columns
        {
            #region Nested class `Colli`

            /// <summary>
            /// Holds only name and description, with no type or size.
            /// </summary>
            public static class Colli
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_colli";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Colli";
            }

            #endregion

            #region Nested class `Gewicht`

            public static class Gewicht
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_gewicht";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Gewicht";
            }

            #endregion

            #region Nested class `LogistiekOpm`

            public static class LogistiekOpm
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_logistiekopm";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "LogistiekOpmerking";
            }

            #endregion

            #region Nested class `Picktijd`

            public static class Picktijd
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_picktijd";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Picktijd";
            }

            #endregion

            #region Nested class `Report`

            /// <summary>
            /// Must stay in line with the Report field the setup program adds on ODLN:
            /// alphanumeric, 15 characters.
            /// </summary>
            public static class Report
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_TORDENIA_KOR_REP";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Report";

                /// <summary>
                /// Column type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Column size
                /// </summary>
                public const int SIZE = 15;

                /// <summary>
                /// Column subtype
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Nested class `SalesDeliveryDocNum`

            /// <summary>
            /// The setup program creates this field without passing a size, so SIZE = 11 here is
            /// not what the setup call uses.
            /// </summary>
            public static class SalesDeliveryDocNum
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_TORDENIA_K_SDDN";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Linked sales delivery doc num";

                /// <summary>
                /// Column type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                /// <summary>
                /// Column size
                /// </summary>
                public const int SIZE = 11;

                /// <summary>
                /// Column subtype
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Nested class `Soort`

            /// <summary>
            /// Holds only name and description; these short definitions are used to refer to the
            /// columns by name.
            /// </summary>
            public static class Soort
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_soort";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Soort";
            }

            #endregion
        }

        #endregion
    }
}
