using System;

// NOTE! Usings for the Fensanix Code Generator added! Do not modify because the file will be regenerated!!!! 
// CODEGEN USING START
// CODEGEN USING END

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    // NOTE! This file can use regions ("#region") for compatibility between versions, but cannot contain partial class definitions!
    //       To add to/override columns or properties, create a new partial class in the Definitions folder!
    /*
    /// <summary>
    /// A definition of columns that all basic tables with an internal key should inherit.
    /// </summary>
    */
    
    public class TordeniaDataInternalKeyColumns
    {

		/// <summary>
        /// Specifies whether the record was canceled. N - Not canceled, Y - Canceled
        /// </summary>
		public static class Canceled
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "Canceled";

            #endregion
        }

		/// <summary>
        /// Date and time of creation of the record
        /// </summary>
		public static class CreateDate
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "CreateDate";

            #endregion
        }

		/// <summary>
        /// Date and time of creation of the record
        /// </summary>
		public static class CreateDateTime
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "CreateDateTime";

            #endregion
        }

		/// <summary>
        /// Date and time of creation of the record
        /// </summary>
		public static class CreateTime
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "CreateTime";

            #endregion
        }

		/// <summary>
        /// Unique code identifying the record
        /// </summary>
		public static class InternalKey
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "InternalKey";

            #endregion
        }

		/// <summary>
        /// Date and time of the last update of the record
        /// </summary>
		public static class UpdateDate
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UpdateDate";

            #endregion
        }

		/// <summary>
        /// Date and time of the last update of the record
        /// </summary>
		public static class UpdateDateTime
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UpdateDateTime";

            #endregion
        }

		/// <summary>
        /// Date and time of the last update of the record
        /// </summary>
		public static class UpdateTime
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UpdateTime";

            #endregion
        }

		/// <summary>
        /// Key of the user that last updated the record
        /// </summary>
		public static class UserSign
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "UserSign";

            #endregion
        }

		/// <summary>
        /// Version of the record, increased on update
        /// </summary>
		public static class Version
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "Version";

            #endregion
        }

    }
}
