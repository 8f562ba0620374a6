using System;

using Fensanix.Foundation.Data.Sbo.Attributes;


// NOTE! Usings for the Fensanix Code Generator added! Do not modify because the file will be regenerated!!!! 
// CODEGEN USING START
// CODEGEN USING END

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{

    /*
    /// <summary>
    /// TableDef class for TordeniaDataInternalKeyColumnsV1.
    /// </summary>
    */
    // CODEGEN ATTRIBUTES START
    // CODEGEN ATTRIBUTES END
    public class TordeniaDataInternalKeyColumnsV1Table
    {
        #region Static fields

        /// <summary>
        /// The static table name. For base definition tables (abstract definitions) the name is always TORDENIA_*.
        /// </summary>
        public const string NAME = "TORDENIA_*";

        /// <summary>
        /// Description of the user table.
        /// </summary>
        public const string DESCR = "Base definition for tables of type TordeniaDataInternalKeyColumnsV1";

        /// <summary>
        /// The column list here must stay in line with the nested Columns classes, which repeat the
        /// same names, descriptions, length and default. This version stores the date and the time
        /// of day in separate columns.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_*"" objectName=""TordeniaDataInternalKeyColumnsV1"" descr=""Base definition for tables of type TordeniaDataInternalKeyColumnsV1""><columnDef name=""InternalKey"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""InternalKey"" descr=""Unique code identifying the record"" /><columnDef name=""Canceled"" type=""CHAR"" length=""1"" default=""N"" propertyName=""Canceled"" descr=""Specifies whether the record was canceled. N - Not canceled, Y - Canceled"" /><columnDef name=""UserSign"" type=""INTEGER"" nullable=""true"" propertyName=""UserSign"" descr=""Key of the user that last updated the record"" /><columnDef name=""CreateDate"" type=""TIMESTAMP"" propertyName=""CreateDate"" descr=""Date and time of creation of the record"" /><columnDef name=""CreateTime"" type=""SMALLINT"" propertyName=""CreateTime"" descr=""Date and time of creation of the record"" /><columnDef name=""UpdateDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""UpdateDate"" descr=""Date and time of the last update of the record"" /><columnDef name=""UpdateTime"" type=""SMALLINT"" nullable=""true"" propertyName=""UpdateTime"" descr=""Date and time of the last update of the record"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /></TableDefXml>";
        #endregion

        #region Columns

        // NOTE! This file can use regions ("#region") for compatibility between versions, but cannot contain partial class definitions!
        //       To add to/override columns or properties, create a new partial class in the Definitions folder!
        public class Columns
        {



		/// <summary>
		/// The identity primary key, so its value is assigned when a row is inserted.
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
            public const string DESCR = "Unique code identifying the record";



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

		/// <summary>
        /// Key of the user that last updated the record
        /// </summary>
		public class UserSign
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UserSign";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Key of the user that last updated the record";



            #endregion
        }

		/// <summary>
        /// Date and time of creation of the record
        /// </summary>
		public class CreateDate
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "CreateDate";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Date and time of creation of the record";



            #endregion
        }

		/// <summary>
        /// Date and time of creation of the record
        /// </summary>
		public class CreateTime
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "CreateTime";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Date and time of creation of the record";



            #endregion
        }

		/// <summary>
        /// Date and time of the last update of the record
        /// </summary>
		public class UpdateDate
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UpdateDate";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Date and time of the last update of the record";



            #endregion
        }

		/// <summary>
        /// Date and time of the last update of the record
        /// </summary>
		public class UpdateTime
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UpdateTime";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Date and time of the last update of the record";



            #endregion
        }

		/// <summary>
        /// Version of the record, increased on update
        /// </summary>
		public class Version
        {
            #region column constants

            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "Version";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = "Version of the record, increased on update";



            #endregion
        }

        }


        #endregion
    }
}
