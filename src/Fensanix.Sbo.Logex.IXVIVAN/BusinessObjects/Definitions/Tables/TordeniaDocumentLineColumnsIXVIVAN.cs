using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;


namespace Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Defines columns specific for the TordeniaDocumentLineColumns
    /// </summary>
    public class TordeniaDocumentLineColumnsIXVIVAN : TordeniaDocumentLineColumns
    {

        #region Columns

        /// <summary>
        /// Definition of IXVIVAN Colli number column.
        /// </summary>
        public static class ColliNumberIXVIVAN
        {
            /// <summary>
            /// Name identifier.
            /// </summary>
            public const string NAME = "U_collinumber";
            /// <summary>
            /// Description name identifier.
            /// </summary>
            public const string DESCR = "Colli number";
            /// <summary>
            /// Type identifier.
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size identifier.
            /// </summary>
            public const int SIZE = 20;
            /// <summary>
            /// Sub type identifier.
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Definition of Container number column.
        /// </summary>
        public static class ContainerIXVIVAN
        {
            /// <summary>
            /// Name identifier.
            /// </summary>
            public const string NAME = "U_container";
            /// <summary>
            /// Description name identifier.
            /// </summary>
            public const string DESCR = "container";
            /// <summary>
            /// Long description name identifier.
            /// </summary>
            public const string LONG_DESCR = "Scontainer";
            /// <summary>
            /// Type identifier.
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size identifier.
            /// </summary>
            public const int SIZE = 100;
            /// <summary>
            /// Sub type identifier.
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Definition of Invoice column.
        /// </summary>
        public static class InvoiceIXVIVAN
        {
            /// <summary>
            /// Name identifier.
            /// </summary>
            public const string NAME = "U_Invoice";
            /// <summary>
            /// Description name identifier.
            /// </summary>
            public const string DESCR = "Invoice";
            /// <summary>
            /// Long description name identifier.
            /// </summary>
            public const string LONG_DESCR = "Invoice";
            /// <summary>
            /// Type identifier.
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size identifier.
            /// </summary>
            public const int SIZE = 100;
            /// <summary>
            /// Sub type identifier.
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }
        #endregion

    }
}
