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
    /// TableDef class for Application type table.
    /// </summary>
    */
    // CODEGEN ATTRIBUTES START
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    // CODEGEN ATTRIBUTES END
    public class TordeniaApplicationTypeTable
    {
        #region Static fields

        /// <summary>
        /// The static table name.
        /// </summary>
        public const string NAME = "TORDENIA_LOAT";

        /// <summary>
        /// Description of the user table.
        /// </summary>
        public const string DESCR = "Application types used for the localization.";

        /// <summary>
        /// The table inherits all its columns from TordeniaUserTableMasterDataV1 and defines none of its
        /// own. The name and descr attributes must match NAME and DESCR.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_LOAT"" objectName=""TordeniaApplicationType"" descr=""Application types used for the localization.""><inherits>TordeniaUserTableMasterDataV1</inherits></TableDefXml>";
        #endregion

        #region Static properties

        /// <summary>
        /// Type from which this table def inherits.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// Table columns of TordeniaApplicationType
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
		}
        #endregion
    }
}

// NOTE! This file can use regions ("#region") for compatibility between versions, but cannot contain partial class definitions!
//       To add to/override columns or properties, create a new partial class in the Definitions folder!
