using System;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;

// NOTE! Usings for the Fensanix Code Generator added! Do not modify because the file will be regenerated!!!! 
// CODEGEN USING START
// CODEGEN USING END


namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /*
    /// <summary>
    /// TableDef class for Fensanix database version table.
    /// </summary>
    */
    // CODEGEN ATTRIBUTES START
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    // CODEGEN ATTRIBUTES END
    public class TordeniaDbVersionTable
    {
        #region Static fields

        /// <summary>
        /// The static table name.
        /// </summary>
        public const string NAME = "TORDENIA_DBVE";

        /// <summary>
        /// Description of the user table.
        /// </summary>
        public const string DESCR = "Fensanix database version";

        /// <summary>
        /// Inherits the master-data columns, changes only the descriptions of Code and Name, and
        /// adds two integer version columns. The nested Columns classes mirror this.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_DBVE"" objectName=""TordeniaDbVersion"" descr=""Fensanix database version""><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=""Code"" descr=""Code of the target application"" /><columnRedef name=""Name"" descr=""Name of the target application"" /><columnDef name=""DbVersion"" type=""INTEGER"" propertyName=""DbVersion"" descr=""DB Version"" /><columnDef name=""BranchVersion"" type=""INTEGER"" propertyName=""BranchVersion"" descr=""Branch version"" /></TableDefXml>";
        #endregion

        #region Static properties

        /// <summary>
        /// Type from which this table def inherits.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// Table columns of TordeniaDbVersion
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {



			/// <summary>
            /// Code of the target application.
            /// </summary>
			public new class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                #region column constants

                /// <summary>
                /// The description of the column.
                /// 
                /// </summary>
                public new const string DESCR = @"Code of the target application";

                #endregion
            }

			/// <summary>
            /// Name of the target application.
            /// </summary>
			public new class Name : TordeniaUserTableMasterDataV1Table.Columns.Name
            {
                #region column constants

                /// <summary>
                /// The description of the column.
                /// 
                /// </summary>
                public new const string DESCR = @"Name of the target application";

                #endregion
            }

			/// <summary>
            /// DB Version
            /// </summary>
			public class DbVersion
            {
                #region column constants

                /// <summary>
                /// The column name in the database table.
                /// </summary>
                public const string NAME = "DbVersion";

                /// <summary>
                /// The description of the column.
                /// 
                /// </summary>
                public const string DESCR = "DB Version";



                #endregion
            }

			/// <summary>
            /// Branch version
            /// </summary>
			public class BranchVersion
            {
                #region column constants

                /// <summary>
                /// The column name in the database table.
                /// </summary>
                public const string NAME = "BranchVersion";

                /// <summary>
                /// The description of the column.
                /// 
                /// </summary>
                public const string DESCR = "Branch version";



                #endregion
            }

		}
        #endregion
    }
}

// NOTE! This file can use regions ("#region") for compatibility between versions, but cannot contain partial class definitions!
//       To add to/override columns or properties, create a new partial class in the Definitions folder!
