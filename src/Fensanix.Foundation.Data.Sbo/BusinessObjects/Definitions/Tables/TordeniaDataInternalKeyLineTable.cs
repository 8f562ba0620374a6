using Fensanix.Foundation.Data.Sbo.Attributes;


// NOTE! Usings for the Fensanix Code Generator added! Do not modify because the file will be regenerated!!!! 
// CODEGEN USING START
// CODEGEN USING END

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /*
    /// <summary>
    /// TableDef class for TordeniaDataInternalKeyLine.
    /// </summary>
    */
    // CODEGEN ATTRIBUTES START
    // CODEGEN ATTRIBUTES END
    public class TordeniaDataInternalKeyLineTable
    {
        #region Static fields

        /// <summary>
        /// The static table name. For base definition tables (abstract definitions) the name is always TORDENIA_*.
        /// </summary>
        public const string NAME = "TORDENIA_*";

        /// <summary>
        /// Description of the user table.
        /// </summary>
        public const string DESCR = "Base definition for tables of type TordeniaDataInternalKeyLine";

        /// <summary>
        /// Base definition for line tables. ParentKey refers to the InternalKey of the parent row.
        /// There are no user or version columns here.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_*"" objectName=""TordeniaDataInternalKeyLine"" descr=""Base definition for tables of type TordeniaDataInternalKeyLine""><columnDef name=""InternalKey"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""InternalKey"" descr=""Unique key identifying the record"" /><columnDef name=""ParentKey"" type=""INTEGER"" propertyName=""ParentKey"" descr=""Reference to the parent's InternalKey"" /><columnDef name=""Canceled"" type=""CHAR"" length=""1"" default=""N"" propertyName=""Canceled"" descr=""Specifies whether the record was canceled. N - Not canceled, Y - Canceled"" /></TableDefXml>";
        #endregion

        #region Columns

        // NOTE! This file can use regions ("#region") for compatibility between versions, but cannot contain partial class definitions!
        //       To add to/override columns or properties, create a new partial class in the Definitions folder!
        /*
        /// <summary>
        /// Columns of this table definition.
        /// </summary>
        */
        public class Columns
        {



		/// <summary>
		/// This DESCR says "key" where the other base definitions say "code", matching the XML
		/// above.
		/// </summary>
		public class InternalKey
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "InternalKey";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Unique key identifying the record";



            #endregion
        }

		/// <summary>
		/// Not nullable in the XML above, so every line row must name a parent.
		/// </summary>
		public class ParentKey
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "ParentKey";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Reference to the parent's InternalKey";



            #endregion
        }

		/// <summary>
        /// Specifies whether the record was canceled. N - Not canceled, Y - Canceled
        /// </summary>
		public class Canceled
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "Canceled";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";

            /// <summary>
            /// The length of the column.
            /// </summary>
            public const int LENGTH = 1;

            /// <summary>
            /// Default value of the column.
            /// </summary>
            public const string DEFAULT_VALUE = "N";

            #endregion
        }

        }


        #endregion
    }
}
