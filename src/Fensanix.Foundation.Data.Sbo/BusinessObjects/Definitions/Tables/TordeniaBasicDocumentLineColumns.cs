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
    /// A definition of columns in a basic document line.
    /// </summary>
    */
    
    public class TordeniaBasicDocumentLineColumns
    {

		/// <summary>
		/// Only holds name constants. Unlike the table definitions, it carries no TableDefXml.
		/// </summary>
		public static class DocEntry
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "DocEntry";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = @"The document number";

            #endregion
        }

		/// <summary>
		/// This column has a name but no DESCR constant.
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

		public static class LineNum
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "LineNum";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = @"Number uniquely identifying this line within the document";

            #endregion
        }

		/// <summary>
		/// The line status is stored as a single letter.
		/// </summary>
		public static class LineStatus
        {
            #region column constants
            /// <summary>
            /// The column name in the database table.
            /// </summary>
            public const string NAME = "LineStatus";

            /// <summary>
            /// The description of the column.
            /// 
            /// </summary>
            public const string DESCR = @"Status of the line: O - Open, C - Closed";

            #endregion
        }

		/// <summary>
		/// This column has a name but no DESCR constant.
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
